/*
 * Shows one consumable slot in the consumables menu and turns hover, selection and availability
 * into fades of the slot, its outline and its selected overlay. Setup binds the menu and the
 * runtime data; the menu then moves the slot with AnimateTransform and sets its state through
 * SetInteractable, Select and SetMouseOver. UpdateState resolves these flags into one look. A left
 * press on a usable slot locks it in the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using Underbite.Animation;
using Loot;
using SolroRel.ConsumableActions;
using Loot.Consumables;

namespace SolroRel.UI.Menus
{
	public class ConsumableMenuItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
	{
		private ConsumablesMenu _consumablesMenu;
		private RectTransform _rectTransform;

    public RuntimeConsumableData ConsumableData => _consumableData;
    private RuntimeConsumableData _consumableData;
		private CanvasGroup _canvasGroup;

		[Header("UI Elements")]
		[SerializeField]
		private Image _icon;
		[SerializeField]
		private TextMeshProUGUI _quantity;
		[SerializeField]
		private CanvasGroup _outline;
		[SerializeField]
		private CanvasGroup _selectedOverlay;

		private bool _interactable;
		private bool _disabled;
		private bool _mouseOver;
		private bool _selected;

		private void Awake()
		{
			useGUILayout = false;
			_canvasGroup = GetComponent<CanvasGroup>();
			_rectTransform = GetComponent<RectTransform>();
		}

		public void Setup(ConsumablesMenu consumablesMenu, RuntimeConsumableData consumableData)
		{
			_consumablesMenu = consumablesMenu;
			_consumableData = consumableData;

			// Keeps the prefab's sprite when the data has no icon.
			if (consumableData.Icon)
			{
				_icon.sprite = consumableData.Icon;
			}

			_quantity.text = $"{consumableData.Quantity}x";

      // _disabled is reset only here, and UpdateDisabledState or Disable can set it, so an item
      // that ran out stays disabled until Setup runs again.
      _disabled = false;
      UpdateDisabledState();

			_canvasGroup.alpha = 0.5f;

			if (_disabled)
			{
				_canvasGroup.alpha = 0.5f;
			}

		  // Starts at a quarter of its scale; AnimateTransform grows it to the target scale.
		  _rectTransform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		}

		public void AnimateTransform(Vector3 targetPos, Vector3 targetScale, float duration)
		{
			gameObject.SetActive(true);

			Animate.Scale(_rectTransform, targetScale, duration);
			Animate.AnchoredPosition(_rectTransform, targetPos, duration);

			// UpdateState is called by name after the tween's duration, so renaming that method
			// silently stops the call.
			Invoke("UpdateState", duration);
		}

		private void UpdateState()
		{
			// Disabled beats selected, which beats hover; e.g. a slot that is both hovered and
			// selected shows the selected overlay.
			if (_disabled)
			{
				SetToDisabled();
			}
			else
			{
				if (_selected)
				{
					SetToSelected();
				}
				else if (_mouseOver)
				{
					SetToHighlighted();
				}
				else
				{
					SetToNormal();
				}
			}
		}

		private void SetToDisabled()
		{
			Animate.Alpha(_canvasGroup, 0.5f, 0.1f);
			Animate.Alpha(_outline, 0f, 0.1f);
			Animate.Alpha(_selectedOverlay, 0f, 0.1f);
			Tooltips.Clear();
		}

		private void SetToNormal()
		{
			Animate.Alpha(_canvasGroup, 0.8f, 0.2f);
			Animate.Alpha(_outline, 0f, 0.2f);
			Animate.Alpha(_selectedOverlay, 0f, 0.2f);
			Tooltips.Clear();
		}

		private void SetToHighlighted()
		{
			Animate.Alpha(_canvasGroup, 1f, 0.2f);
			Animate.Alpha(_outline, 1f, 0.2f);
			Animate.Alpha(_selectedOverlay, 0f, 0.2f);

			// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so index 2
			// puts the tooltip at the top-right corner.
			Vector3[] worldCorners = new Vector3[4];
			_rectTransform.GetWorldCorners(worldCorners);
			Vector3 rightCorner = worldCorners[2];

			Tooltips.ShowTooltip(_consumableData, rightCorner);
		}

		private void SetToSelected()
		{
			Animate.Alpha(_canvasGroup, 1f, 0.2f);
			Animate.Alpha(_outline, 1f, 0.2f);
			Animate.Alpha(_selectedOverlay, 1f, 0.2f);
			Tooltips.Clear();
		}

		public void Disable()
		{
			_disabled = true;
		}

    private void UpdateDisabledState()
    {
      if (_consumableData.Quantity <= 0)
      {
        _disabled = true;
      }
    }

		public void SetInteractable(bool interactable)
		{
			_interactable = interactable;

      UpdateDisabledState();

			// Turning interaction off clears selection and hover; each of these calls UpdateState
			// as well, and the final call sets the look.
			if(!interactable)
			{
				Unselect();
				SetMouseOver(false);
			}

			UpdateState();
		}

		public void Select()
		{
			_selected = true;

			UpdateState();
		}

		public void Unselect()
		{
			_selected = false;

			UpdateState();
		}

		public void SetMouseOver(bool mouseOver)
		{
			_mouseOver = mouseOver;

			UpdateState();
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			SetMouseOver(true);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			SetMouseOver(false);
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			// A press is ignored unless the slot is interactable, enabled and stocked, the menu
			// has no locked item, the backpack allows use now, and the left button was used.
			if(!_interactable || _disabled || _consumablesMenu.ItemIsLocked || _consumableData.Quantity <= 0 || !BackpackMenu.Instance.CanUseConsumableItem || eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}

			// Hover is cleared first, so the tooltip is hidden before the item locks.
			SetMouseOver(false);
			_consumablesMenu.LockItem(this);
		}
	}
}
