// Stand-in for Unity's UnityEngine.UI (uGUI graphics and selectables).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour
	{
		private static Material _sharedMaterial;

		private Material _material;

		public Color color { get; set; } = Color.white;

		/// <summary>One material shared by every graphic that was given none of its own.</summary>
		public Material material
		{
			get
			{
				if (_material != null)
					return _material;
				if (_sharedMaterial == null)
					_sharedMaterial = new Material { name = "Shared Graphic" };
				return _sharedMaterial;
			}
			set { _material = value; }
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
		public Sprite sprite { get; set; }
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;

		/// <summary>True while it and every CanvasGroup above it let the player use it.</summary>
		protected bool Usable
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					CanvasGroup group = t.GetComponent<CanvasGroup>();
					if (group != null && !group.interactable)
						return false;
				}
				return interactable;
			}
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public UnityEvent onClick { get; } = new UnityEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && Usable)
				onClick.Invoke();
		}
	}
}
