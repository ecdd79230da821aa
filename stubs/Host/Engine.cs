// Stand-in for Unity's engine host: the loop that steps frames, plus the world the stand-in keeps, for the host program and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
	public static class Engine
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour target, string method, double time, int frame)> invokes = new List<(MonoBehaviour, string, double, int)>();
		internal static readonly List<(Object target, double time)> destroys = new List<(Object, double)>();
		private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

		public static event Action FrameStarting;
		public static event Action FrameEnded;
		public static event Action Resetting;

		public static void Step(float dt = 1f / 60f)
		{
			Time.frameCount++;
			Time.deltaTime = dt;
			Time.now += dt;
			FrameStarting?.Invoke();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.live && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			CallAll("FixedUpdate");
			CallAll("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (c.Due)
					c.Advance();
			foreach (var invoke in invokes.ToArray())
			{
				if (Time.frameCount < invoke.frame || Time.now < invoke.time - 1e-5)
					continue;
				invokes.Remove(invoke);
				if (invoke.target)
					Call(invoke.target, invoke.method, true);
			}
			CallAll("LateUpdate");
			CallAll("OnGUI");
			foreach (Coroutine c in coroutines.ToArray())
				if (c.endOfFrame && !c.done)
					c.Advance();
			coroutines.RemoveAll(c => c.done);
			foreach (var d in destroys.ToArray())
			{
				if (Time.now < d.time - 1e-5)
					continue;
				destroys.Remove(d);
				Object.DestroyImmediate(d.target);
			}
			FrameEnded?.Invoke();
		}

		public static bool RunUntil(Func<bool> condition, float limitSeconds, float dt = 1f / 60f)
		{
			for (int i = (int)Math.Ceiling(limitSeconds / dt - 1e-4); !condition(); i--)
			{
				if (i <= 0)
					return false;
				Step(dt);
			}
			return true;
		}

		public static void MakePrefab(GameObject go)
		{
			go.transform.SetParent(null, false);
			go.asset = true;
			go.RefreshTree();
		}

		public static void DestroySceneObjects()
		{
			foreach (GameObject go in gameObjects.ToArray())
				if (go && go.transform.parent == null && !go.asset && !go.dontDestroy)
					Object.DestroyImmediate(go);
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in gameObjects.ToArray())
				if (go && !go.transform.root.gameObject.asset)
					yield return go;
		}

		public static void Reset()
		{
			foreach (GameObject go in gameObjects.ToArray())
				if (go && go.transform.parent == null)
					Object.DestroyImmediate(go);
			gameObjects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			Time.now = 0;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
			Resetting?.Invoke();
		}

		private static void CallAll(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started)
					Call(b, method);
		}

		internal static void Call(object target, string method, bool complain = false)
		{
			Type type = target.GetType();
			if (!_methods.TryGetValue((type, method), out MethodInfo info))
			{
				for (Type t = type; t != null && info == null; t = t.BaseType)
					info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				_methods[(type, method)] = info;
			}
			if (info == null)
			{
				if (complain)
					Debug.LogError("Invoke: " + type.Name + " has no method " + method + ".");
				return;
			}
			try
			{
				if (info.Invoke(target, null) is IEnumerator routine && target is MonoBehaviour mb)
					mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}
}
