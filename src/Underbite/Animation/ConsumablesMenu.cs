using System.Collections.Generic;

using UnityEngine;

using SolroRel;
using SolroRel.ConsumableActions;
using SolroRel.UI.Menus;

namespace Underbite.Animation
{
	/// <summary>
	/// The backpack's item menu: one item per consumable stack. Pressing an item locks it and
	/// starts a ConsumableActionController, which the input layer hands the input to.
	/// </summary>
	public class ConsumablesMenu : MenuScript
	{
		private const float ItemSpacing = 90f;

		[SerializeField, Header("Consumables Menu")]
		private ConsumableMenuItem _menuItemPrefab;
		[SerializeField]
		private RectTransform _itemContainer;
		[SerializeField]
		private CanvasGroup _canvasGroup;
		[SerializeField]
		private ConsumableActionController _consumableActionControllerPrefab;

		private readonly List<ConsumableMenuItem> _menuItems = new List<ConsumableMenuItem>();
		private ConsumableMenuItem _lockedItem;
		private bool _itemsInteractable;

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

			SetItemsInteractable(false);
			menuItem.Select();

			ConsumableActionController consumableActionController = Instantiate(_consumableActionControllerPrefab);
			consumableActionController.transform.SetParent(transform, false);
			consumableActionController.Setup(menuItem.ConsumableData, this);
		}

		public void CompletedConsumableAction()
		{
			_lockedItem = null;

			BackpackMenu.Instance.UnitUsedAConsumableAction();
			BackpackMenu.CloseBackpack();
		}

		public void CanceledConsumableAction()
		{
			_lockedItem.Unselect();
			_lockedItem = null;

			SetItemsInteractable(BackpackMenu.Instance.CanUseConsumableItem);
		}

		private void SetItemsInteractable(bool interactable)
		{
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
				menuItem.AnimateTransform(new Vector3(i * ItemSpacing, 0f, 0f), Vector3.one, 0.2f);
				_menuItems.Add(menuItem);
			}

			SetItemsInteractable(BackpackMenu.Instance.CanUseConsumableItem);

			_canvasGroup.alpha = 0f;
			Animate.Alpha(_canvasGroup, 1f, 0.2f);
		}

		public override void Hide()
		{
			active = false;
			Animate.Alpha(_canvasGroup, 0f, 0.2f);
		}

		public override void SetToNonInteractable()
		{
			SetItemsInteractable(false);
		}

		public override void CloseAndDestroy()
		{
			Hide();
			StartCoroutine(DestroySelfAfterDelay(0.2f));
		}
		#endregion
	}
}
