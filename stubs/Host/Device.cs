// Stand-in host for the input hardware (mouse, keyboard, gamepad) that UnityEngine.Input and Rewired read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
	/// <summary>
	/// The one input device. Buttons and keys are named controls (keys by their KeyCode name, mouse buttons
	/// "Mouse0".."Mouse2"); a press or release is seen for exactly one frame: the current one when made during a
	/// frame, else the next one.
	/// </summary>
	public static class Device
	{
		private static readonly HashSet<string> _held = new HashSet<string>();
		private static readonly Dictionary<string, int> _downFrame = new Dictionary<string, int>();
		private static readonly Dictionary<string, int> _upFrame = new Dictionary<string, int>();
		private static readonly Dictionary<string, int> _tapped = new Dictionary<string, int>();
		private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
		private static List<KeyValuePair<float, string[]>> _script = new List<KeyValuePair<float, string[]>>();
		private static int _frame;
		private static bool _inFrame;

		public static Vector3 MousePosition { get; set; }

		/// <summary>The UI object under the pointer; null when the pointer is over the board.</summary>
		public static GameObject PointerOverObject { get; private set; }

		/// <summary>Script commands by name; each gets the words after the command.</summary>
		public static readonly Dictionary<string, Action<string[]>> Commands = new Dictionary<string, Action<string[]>>
		{
			["mouse"] = a => MousePosition = new Vector3(Number(a[0]), Number(a[1]), 0f),
			["press"] = a => Press(a[0]),
			["release"] = a => Release(a[0]),
			["key"] = a => Tap(a[0]),
			["point"] = a => PointAt(a.Length == 0 ? null : Find(string.Join(" ", a))),
			["click"] = a => Click(Find(string.Join(" ", a))),
			["axis"] = a => SetAxis(a[0], Number(a[1])),
		};

		static Device()
		{
			Engine.FrameStarting += FrameStarting;
			Engine.FrameEnded += () => _inFrame = false;
			Engine.Resetting += Clear;
		}

		private static int SeenFrame
		{
			get { return _inFrame ? _frame : _frame + 1; }
		}

		public static void Press(string name)
		{
			if (_held.Add(name))
				_downFrame[name] = SeenFrame;
		}

		public static void Release(string name)
		{
			if (_held.Remove(name))
				_upFrame[name] = SeenFrame;
		}

		/// <summary>Presses now and releases when the frame that saw the press is over.</summary>
		public static void Tap(string name)
		{
			Press(name);
			_tapped[name] = SeenFrame;
		}

		public static bool GetButtonDown(string name)
		{
			int frame;
			return _downFrame.TryGetValue(name, out frame) && frame == _frame;
		}

		public static bool GetButtonUp(string name)
		{
			int frame;
			return _upFrame.TryGetValue(name, out frame) && frame == _frame;
		}

		public static void SetAxis(string name, float value)
		{
			_axes[name] = value;
		}

		public static float GetAxis(string name)
		{
			float value;
			return _axes.TryGetValue(name, out value) ? value : 0f;
		}

		/// <summary>
		/// Moves the pointer onto a UI object (null: off the UI, over the board). An object that is inactive or
		/// under a CanvasGroup that does not block raycasts cannot be hit, so pointing at it points at the board.
		/// </summary>
		public static void PointAt(GameObject uiObject)
		{
			if (uiObject != null && !CanBeHit(uiObject))
				uiObject = null;
			if (uiObject == PointerOverObject)
				return;
			GameObject previous = PointerOverObject;
			PointerOverObject = uiObject;
			PointerEventData data = new PointerEventData();
			if (previous != null)
				Send<IPointerExitHandler>(previous, h => h.OnPointerExit(data));
			if (uiObject != null)
				Send<IPointerEnterHandler>(uiObject, h => h.OnPointerEnter(data));
		}

		/// <summary>Points at the object and clicks it with the left button: down, then click.</summary>
		public static void Click(GameObject uiObject)
		{
			PointAt(uiObject);
			if (uiObject == null || PointerOverObject != uiObject)
				return;
			PointerEventData data = new PointerEventData { button = PointerEventData.InputButton.Left };
			Send<IPointerDownHandler>(uiObject, h => h.OnPointerDown(data));
			Send<IPointerClickHandler>(uiObject, h => h.OnPointerClick(data));
		}

		/// <summary>
		/// Plays a script (a file path, or the lines themselves) of "&lt;seconds&gt; &lt;command&gt; &lt;args&gt;" lines,
		/// timed from now in game time; blank lines and lines starting with # are skipped.
		/// </summary>
		public static void PlayScript(string pathOrLines)
		{
			string[] lines = File.Exists(pathOrLines) ? File.ReadAllLines(pathOrLines) : pathOrLines.Split('\n');
			float start = Time.time;
			_script = lines
				.Select(l => l.Trim())
				.Where(l => l.Length > 0 && !l.StartsWith("#"))
				.Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
				.Select(w => new KeyValuePair<float, string[]>(start + Number(w[0]), w.Skip(1).ToArray()))
				.OrderBy(e => e.Key)
				.ToList();
		}

		private static void FrameStarting()
		{
			_frame++;
			_inFrame = true;
			foreach (KeyValuePair<string, int> tap in _tapped.Where(t => t.Value < _frame).ToList())
			{
				_tapped.Remove(tap.Key);
				Release(tap.Key);
			}
			while (_script.Count > 0 && _script[0].Key <= Time.time)
			{
				string[] words = _script[0].Value;
				_script.RemoveAt(0);
				Commands[words[0]](words.Skip(1).ToArray());
			}
		}

		private static void Clear()
		{
			_held.Clear();
			_downFrame.Clear();
			_upFrame.Clear();
			_tapped.Clear();
			_axes.Clear();
			_script.Clear();
			MousePosition = Vector3.zero;
			PointerOverObject = null;
		}

		private static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		private static bool CanBeHit(GameObject uiObject)
		{
			if (!uiObject.activeInHierarchy)
				return false;
			for (Transform t = uiObject.transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.blocksRaycasts)
					return false;
			}
			return true;
		}

		private static void Send<T>(GameObject target, Action<T> handle) where T : class
		{
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
			{
				T handler = behaviour as T;
				if (handler != null && behaviour.isActiveAndEnabled)
					handle(handler);
			}
		}

		private static GameObject Find(string name)
		{
			GameObject found = Engine.SceneObjects().LastOrDefault(g => g.name == name && g.activeInHierarchy);
			if (found == null)
				throw new InvalidOperationException("Input script: no active object named '" + name + "'.");
			return found;
		}
	}
}
