// Stand-in for Unity's UnityEngine (engine host): a script component with the life cycle, coroutines and Invoke.
using System.Collections;
using Host;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool live;
		internal bool started;

		public bool useGUILayout { get; set; } = true;

		internal override void Refresh()
		{
			if (destroyed)
				return;
			if (!awoken && gameObject.Live)
			{
				awoken = true;
				Engine.Call(this, "Awake");
			}
			bool wanted = !destroyed && gameObject.Live;
			if (wanted && !live)
			{
				live = true;
				Engine.Call(this, "OnEnable");
			}
			else if (!wanted && live)
			{
				live = false;
				Engine.Call(this, "OnDisable");
			}
			if (!gameObject.Live)
				StopAllCoroutines();
		}

		internal override void DestroyNow()
		{
			if (live)
			{
				live = false;
				Engine.Call(this, "OnDisable");
			}
			if (awoken)
				Engine.Call(this, "OnDestroy");
			StopAllCoroutines();
			Engine.behaviours.Remove(this);
			base.DestroyNow();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.Live)
			{
				Debug.LogError("StartCoroutine: " + name + " is not active, so the coroutine does not run.");
				return null;
			}
			var coroutine = new Coroutine(this, routine);
			Engine.coroutines.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this)
					c.Stop();
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Time.now + time, Time.frameCount + 1));
		}
	}
}
