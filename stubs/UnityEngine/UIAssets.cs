// Stand-in for Unity's UnityEngine core UI pieces: Sprite, Material, CanvasGroup, GUI.
using System.Collections.Generic;

namespace UnityEngine
{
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

		public float GetFloat(string name)
		{
			float value;
			return _floats.TryGetValue(name, out value) ? value : 0f;
		}
	}

	public class CanvasGroup : Behaviour
	{
		[SerializeField] private float m_Alpha = 1f;
		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private bool m_BlocksRaycasts = true;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = Mathf.Clamp(value, 0f, 1f); }
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public bool blocksRaycasts
		{
			get { return m_BlocksRaycasts; }
			set { m_BlocksRaycasts = value; }
		}
	}

	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
			Host.Gui.Labels.Add(new Host.Gui.Label(position, text));
		}
	}
}
