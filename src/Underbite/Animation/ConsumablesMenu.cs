using System.Collections.Generic;

using UnityEngine;

using SolroRel;
using SolroRel.ConsumableActions;
using SolroRel.UI.Menus;

namespace Underbite.Animation
{
	/// <summary>
	/// The backpack's item menu: one item per consumable stack. Pressing an item locks it and
	/// starts a ConsumableActionController, which the input layer hands the input to. By gamepad
	/// the stick steps along the items and confirm presses the highlighted one.
	/// </summary>
	public class ConsumablesMenu : MenuScript
	{
		/// <summary>
		/// Item i sits at i × 90 along x, so the third item (i = 2) is at 180.
		/// </summary>
		private const float ITEM_SPACING = 90f;
		/// <summary>
		/// Seconds between steps while the stick is held.
		/// </summary>
		private const float NAVIGATION_REPEAT_DELAY = 0.3f;

		[SerializeField, Header("Consumables Menu")]
		private ConsumableMenuItem _menuItemPrefab;
		[SerializeField]
		private RectTransform _itemContainer;
		[SerializeField]
		private CanvasGroup _canvasGroup;
		[SerializeField]
		private ConsumableActionController _consumableActionControllerPrefab;

		private readonly List<ConsumableMenuItem> _menuItems = new List<ConsumableMenuItem>();
		/// <summary>
		/// Non-null while a consumable action runs. It blocks navigation, confirm and the
		/// interactable resync in Update.
		/// </summary>
		private ConsumableMenuItem _lockedItem;
		private bool _itemsInteractable;
		private int _highlightedIndex;
		private float _nextNavigationTime;

		public override GameSceneMenuID MenuID { get { return GameSceneMenuID.ConsumableItems; } }

		public bool ItemIsLocked { get { return _lockedItem != null; } }

		private void Update()
		{
			// Items follow the backpack's rules as turns and game states change while the menu is open.
			if (active && !ItemIsLocked && _itemsInteractable != BackpackMenu.Instance.CanUseConsumableItem)
			{
				SetItemsInteractable(BackpackMenu.Instance.CanUseConsumableItem);
			}
		}

		public void LockItem(ConsumableMenuItem menuItem)
		{
			_lockedItem = menuItem;

			// Turning the items off stops a second item from being pressed while this action runs.
			SetItemsInteractable(false);
			menuItem.Select();

			ConsumableActionController consumableActionController = Instantiate(_consumableActionControllerPrefab);
			consumableActionController.transform.SetParent(transform, false);
			consumableActionController.Setup(menuItem.ConsumableData, this);
		}

		public void CompletedConsumableAction()
		{
			// Cleared before the backpack closes, so the menu is no longer locked when it is
			// hidden.
			_lockedItem = null;

			BackpackMenu.Instance.UnitUsedAConsumableAction();
			BackpackMenu.CloseBackpack();
		}

		public void CanceledConsumableAction()
		{
			// Only valid while an item is locked. With none locked, this line fails on null.
			_lockedItem.Unselect();
			_lockedItem = null;

			SetItemsInteractable(BackpackMenu.Instance.CanUseConsumableItem);
		}

		private void HighlightItem(int index)
		{
			// Both the old and the new index must lie within _menuItems.
			_menuItems[_highlightedIndex].SetMouseOver(false);
			_highlightedIndex = index;
			_menuItems[_highlightedIndex].SetMouseOver(true);
		}

		private void SetItemsInteractable(bool interactable)
		{
			// Remembered, so Update only resets the items when the backpack's rule actually
			// changes.
			_itemsInteractable = interactable;

			foreach (ConsumableMenuItem menuItem in _menuItems)
			{
				menuItem.SetInteractable(interactable);
			}
		}

		#region Menu
		public override void Show()
		{
			active = true;

			List<RuntimeConsumableData> consumables = BackpackMenu.Consumables;
			for (int i = 0; i < consumables.Count; i++)
			{
				ConsumableMenuItem menuItem = Instantiate(_menuItemPrefab);
				menuItem.transform.SetParent(_itemContainer, false);
				menuItem.name = consumables[i].Name;
				menuItem.Setup(this, consumables[i]);
				menuItem.AnimateTransform(new Vector3(i * ITEM_SPACING, 0f, 0f), Vector3.one, 0.2f);
				_menuItems.Add(menuItem);
			}

			SetItemsInteractable(BackpackMenu.Instance.CanUseConsumableItem);
			// An item is highlighted only in gamepad cursor mode and only when there is at least
			// one item.
			if (InputController.GamepadCursorMode && _menuItems.Count > 0)
			{
				HighlightItem(0);
			}

			_canvasGroup.alpha = 0f;
			Animate.Alpha(_canvasGroup, 1f, 0.2f);
		}

		public override void Hide()
		{
			active = false;
			Animate.Alpha(_canvasGroup, 0f, 0.2f);
		}

		public override void Navigation(NavDir navDir, Vector2 axisInput)
		{
			// Relies on NavDir's declared order. Directions strictly between North and South step
			// forward, those strictly between South and Center step back, and all others give 0.
			int step = navDir > NavDir.North && navDir < NavDir.South ? 1 : navDir > NavDir.South && navDir < NavDir.Center ? -1 : 0;
			if (step == 0 || ItemIsLocked || _menuItems.Count == 0 || Time.time < _nextNavigationTime)
			{
				return;
			}

			// While the stick is held, the highlight moves at most once per 0.3 s.
			_nextNavigationTime = Time.time + NAVIGATION_REPEAT_DELAY;
			// No wrap: at either end, a further step keeps the same item.
			HighlightItem(Mathf.Clamp(_highlightedIndex + step, 0, _menuItems.Count - 1));
		}

		public override void GamepadConfirm()
		{
			// An empty stack cannot be confirmed, and neither can any item while the backpack
			// forbids consumables.
			if (!ItemIsLocked && _menuItems.Count > 0 && BackpackMenu.Instance.CanUseConsumableItem && _menuItems[_highlightedIndex].ConsumableData.Quantity > 0)
			{
				LockItem(_menuItems[_highlightedIndex]);
			}
		}

		public override void SetToNonInteractable()
		{
			SetItemsInteractable(false);
		}

		public override void CloseAndDestroy()
		{
			Hide();
			// The 0.2 s wait matches the fade started in Hide.
			StartCoroutine(DestroySelfAfterDelay(0.2f));
		}
		#endregion
	}
}
