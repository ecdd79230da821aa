// Stand-in for Unity's UnityEngine (engine host): the base of engine objects, with destroy, instantiate and find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Host;

namespace UnityEngine
{
	public class Object
	{
		private static int _lastId;
		private readonly int _id = ++_lastId;
		internal bool destroyed;

		public virtual string name { get; set; }

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			// Equals(null) is false here even for a destroyed object, where Unity's Equals, like
			// ==, gives true.
			return other is Object o && this == o;
		}

		public override int GetHashCode()
		{
			return _id;
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj)
				Engine.destroys.Add((obj, Time.now + t));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj)
				obj.DestroyNow();
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child's root is marked here, whereas Unity keeps only root objects and just warns
			// when given a child.
			if (go)
				go.transform.root.gameObject.dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.gameObjects)
			{
				if (!go.Live)
					continue;
				// Only components are matched, so FindObjectOfType<GameObject> gives null here,
				// whereas Unity returns an active GameObject.
				foreach (Component c in go.components)
					if (c is T t && !c.destroyed)
						return t;
			}
			return null;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Clone(original, true, position, rotation);
		}

		private static T Clone<T>(T original, bool place, Vector3 position, Quaternion rotation) where T : Object
		{
			if (!original)
				throw new ArgumentException("Instantiate was given nothing to copy.");
			var map = new Dictionary<Object, Object>();
			if (original is ScriptableObject)
			{
				var so = (ScriptableObject)Activator.CreateInstance(original.GetType(), true);
				map[original] = so;
				CopyFields(original, so, map, 0);
				so.name = original.name + "(Clone)";
				Engine.Call(so, "Awake");
				Engine.Call(so, "OnEnable");
				return (T)(Object)so;
			}
			// Any other Object, such as an AudioClip, fails this cast and throws here, whereas
			// Unity can copy any Object.
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = CopyHierarchy(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Transform t)
					((Transform)pair.Value).CopyFrom(t);
				else if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map, 0);
			}
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = place ? position : source.transform.position;
			copy.transform.localRotation = place ? rotation : source.transform.rotation;
			copy.asset = false;
			copy.RefreshTree();
			return (T)map[original];
		}

		private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			if (parent == null)
				go.asset = true;
			else
				go.transform.SetParent(parent, false);
			if (source.transform is RectTransform)
				go.AddComponent(typeof(RectTransform));
			go.activeSelf = source.activeSelf;
			go.layer = source.layer;
			go.tag = source.tag;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				var clone = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(clone);
				map[c] = clone;
			}
			for (int i = 0; i < source.transform.childCount; i++)
				CopyHierarchy(source.transform.GetChild(i).gameObject, go.transform, map);
			return go;
		}

		private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			for (Type type = source.GetType(); type != null; type = type.BaseType)
			{
				if (type == typeof(Object) || type == typeof(Component) || type == typeof(MonoBehaviour) || type == typeof(ScriptableObject))
					break;
				bool engineType = type.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = engineType || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly);
					if (serialized && Copyable(f.FieldType, true))
						f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
				}
			}
		}

		private static bool Copyable(Type type, bool allowCollection)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
				return true;
			if (typeof(Delegate).IsAssignableFrom(type) || type.IsPointer)
				return false;
			if (type.IsArray)
				return allowCollection && type.GetArrayRank() == 1 && Copyable(type.GetElementType(), false);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return allowCollection && Copyable(type.GetGenericArguments()[0], false);
			if (type.IsAbstract || type.IsInterface)
				return false;
			return type.IsDefined(typeof(SerializableAttribute), false) || (type.IsValueType && type.Assembly == typeof(Object).Assembly);
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			// A null field of a serializable class stays null here, whereas Unity's copy holds a
			// new default instance.
			if (value == null)
				return null;
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			// Listeners added at runtime with AddListener on engine objects are copied here,
			// whereas Unity's copy keeps only the persistent listeners set in the editor.
			if (value is Events.UnityEventBase unityEvent)
				return unityEvent.CopyKept(target => CopyValue(target, map, depth));
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string)
				return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
				return copy;
			}
			if (value is IList list)
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list)
					copy.Add(CopyValue(item, map, depth));
				return copy;
			}
			if (depth >= 10)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			object result = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, result, map, depth + 1);
			return result;
		}
	}
}
