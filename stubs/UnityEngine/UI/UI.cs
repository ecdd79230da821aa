// Stand-in for Unity's UnityEngine.UI (uGUI graphics and selectables).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour
	{
		private static Material _defaultMaterial;

		[SerializeField] private Color m_Color = Color.white;
		[SerializeField] private Material m_Material;

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		/// <summary>The default UI material when none is set, as Unity does.</summary>
		public Material material
		{
			get
			{
				if (m_Material != null)
					return m_Material;
				if (_defaultMaterial == null)
					_defaultMaterial = new Material { name = "Default UI Material" };
				return _defaultMaterial;
			}
			set { m_Material = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] private Sprite m_Sprite;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] private string m_Text = "";

		public string text
		{
			get { return m_Text; }
			set { m_Text = value; }
		}
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] private bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		/// <summary>False when this or a CanvasGroup above it is not interactable.</summary>
		protected bool IsInteractable()
		{
			if (!m_Interactable)
				return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable)
					return false;
			}
			return true;
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !isActiveAndEnabled || !IsInteractable())
				return;
			m_OnClick.Invoke();
		}
	}
}
