// Stand-in for Unity's UnityEngine core UI pieces: Sprite, Material, CanvasGroup, GUI.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Material stores SetFloat values but offers no GetFloat, unlike Unity's.
	/// </summary>
	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

		internal Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			_floats = new Dictionary<string, float>(source._floats);
		}

		public void SetFloat(string name, float value)
		{
			_floats[name] = value;
		}
	}

	public class CanvasGroup : Behaviour
	{
		private float _alpha = 1f;

		public float alpha
		{
			get { return _alpha; }
			set { _alpha = Mathf.Clamp01(value); }
		}

		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
			Host.Gui.Labels.Add(new Host.Gui.Label(position, text));
		}
	}
}
