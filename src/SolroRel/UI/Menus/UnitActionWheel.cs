/*
 * Lays out one button per unit action around a circle, passes the chosen action to the callback
 * given to Setup, then closes the wheel through GameSceneMenuController. Setup must run before any
 * input, because Navigation and GamepadConfirm only work on the buttons it stores. Ability actions
 * also show their ability's tooltip while the pointer is over their button.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using TMPro;

using Underbite.Animation;

using SolroRel.Units;
using SolroRel.Units.UnitActions;

namespace SolroRel.UI.Menus
{
	/// <summary>
	/// One button per unit action, usable only when the unit meets the action's requirements, set
	/// around a circle from the top, clockwise; the gamepad stick points at one and confirm chooses it.
	/// Choosing an action or releasing the secondary button closes the wheel.
	/// </summary>
	public class UnitActionWheel : MenuScript
	{
		private const float BUTTON_RADIUS = 120f;
		private const float SELECTED_SCALE = 1.2f;

		[SerializeField, Header("Action Buttons")]
		private Button _actionButtonPrefab;
		[SerializeField]
		private RectTransform _buttonContainer;

		[SerializeField, Header("Animate Curve")]
		private AnimationCurve _curve;

		private UnitActionSelected _unitActionSelected;
		private readonly List<Button> _buttons = new List<Button>();
		private Button _selectedButton;

		public override GameSceneMenuID MenuID { get { return GameSceneMenuID.UnitActionWheel; } }

		public void Setup(IUnitScript unit, List<UnitAction> unitActions, UnitActionSelected unitActionSelected)
		{
			_unitActionSelected = unitActionSelected;

			foreach (UnitAction unitAction in unitActions)
			{
				Button button = Instantiate(_actionButtonPrefab);
				button.transform.SetParent(_buttonContainer, false);
				// The angle uses the count of buttons placed so far, so the spacing is even. With
				// four actions the angles are 0, π/2, π and 3π/2; sin for x and cos for y put them
				// at the top (0, 120), right (120, 0), bottom and left, running clockwise.
				float angle = _buttons.Count * 2f * Mathf.PI / unitActions.Count;
				((RectTransform)button.transform).anchoredPosition = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle)) * BUTTON_RADIUS;
				_buttons.Add(button);
				button.name = unitAction.Name;
				button.GetComponentInChildren<TextMeshProUGUI>().text = unitAction.Name;
				// Disabled buttons are still placed. GamepadConfirm also checks interactable, so a
				// disabled button can be highlighted but not chosen.
				button.interactable = unitAction.UnitMeetsAllRequirements(unit);
				button.onClick.AddListener(() => ActionSelected(unitAction));

				UnitAbilityAction abilityAction = unitAction as UnitAbilityAction;
				if (abilityAction != null)
				{
					button.GetComponent<MouseOverZone>().OnMouseOver += mouseOver =>
					{
						if (mouseOver)
							Tooltips.ShowTooltip(abilityAction.Ability, button.transform.position);
						else
							Tooltips.Clear();
					};
				}
			}
		}

		private void ActionSelected(UnitAction unitAction)
		{
			// The callback runs first, while the wheel is still in the controller's open list, and
			// the wheel closes afterwards.
			_unitActionSelected(unitAction);

			GameSceneMenuController.CloseMenu(this);
		}

		public override void Navigation(NavDir navDir, Vector2 axisInput)
		{
			// Directions from Center upward leave the current highlight as it is.
			if (navDir >= NavDir.Center || _buttons.Count == 0)
			{
				return;
			}

			if (_selectedButton)
			{
				_selectedButton.transform.localScale = Vector3.one;
			}
			// The direction is scaled from eight steps to the button count. With five buttons,
			// direction 2 gives 1.25, which rounds to button 1. The modulo wraps a rounded result
			// equal to the count back to the top button, so with three buttons, direction 7 gives
			// 2.625, rounds to 3 and selects button 0.
			_selectedButton = _buttons[Mathf.RoundToInt((int)navDir * _buttons.Count / 8f) % _buttons.Count];
			_selectedButton.transform.localScale = Vector3.one * SELECTED_SCALE;
		}

		public override void GamepadConfirm()
		{
			if (_selectedButton && _selectedButton.interactable)
			{
				_selectedButton.onClick.Invoke();
			}
		}

		public override void KeyboardEscape()
		{
			GameSceneMenuController.CloseMenu(this);
		}

		public override void MouseSecondaryReleased(float holdTime)
		{
			GameSceneMenuController.CloseMenu(this);
		}

		public override void GamepadCancel()
		{
			GameSceneMenuController.CloseMenu(this);
		}

		public override void Show()
		{
			active = true;
			// The wheel starts at half size and grows to full size over 0.18 seconds along the
			// inspector curve.
			rectTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			Animate.Scale(rectTransform, Vector3.one, 0.18f, 0f, _curve);
		}

		public override void Hide()
		{
			active = false;
		}

		public override void SetToNonInteractable()
		{
		}

		public override void CloseAndDestroy()
		{
			Hide();
			Destroy(gameObject);
		}
	}
}
