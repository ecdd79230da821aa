/*
 * Drives the targeting step after a consumable is picked from the menu. Setup fills and fades in
 * the info panel and arms a drag icon, and then InputController callbacks feed in hovered squares
 * and confirm or cancel. A confirmed use spends the item, queues its status effects onto a hero
 * and runs the combat queue. A single live instance is kept in a static field so Active can be
 * read without a reference. End clears state and destroys the object, and the owning
 * ConsumablesMenu is told afterwards whether the action completed or was canceled.
 */
using SolroRel.Abilities;
using SolroRel.Combat;
using SolroRel.GameStates;
using SolroRel.SFX;
using SolroRel.UI;
using SolroRel.UI.UnitUI;
using SolroRel.Units;
using SolroRel.Adventures;
using UnityEngine;
using UnityEngine.UI;
using Underbite.Animation;
using TMPro;
using SolroRel.UI.Menus;
using System.Collections.Generic;
using SolroRel.Abilities.StatusEffects;
using System.Linq;
using Loot.Consumables;

namespace SolroRel.ConsumableActions
{
  public class ConsumableActionController : MonoBehaviour
  {
    /// <summary>
    /// Both events are static, so listeners stay attached across instances; BackpackMenu.OnDestroy
    /// calls ClearStaticEvents to drop them.
    /// </summary>
    public static event ConsumableSetActive OnConsumableSetActive;
    public static event ConsumableWasUsed OnConsumableWasUsed;

    private bool _active;
    /// <summary>
    /// Set in Awake and nulled in OnDestroy, so Active reads false whenever no controller object
    /// exists.
    /// </summary>
    private static ConsumableActionController instance = null;
    public static bool Active { get => instance != null ? instance._active : false; }

    [SerializeField]
    [Header("UI Elements")]
    protected Image icon;
    [SerializeField]
    protected Image smallIcon;
    [SerializeField]
    protected TextMeshProUGUI displayName;
    [SerializeField]
    protected TextMeshProUGUI description;
    [SerializeField]
    protected RectTransform rectTransform;
    [SerializeField]
    protected CanvasGroup canvasGroup;
    [SerializeField]
    protected Image dragIcon; //Icon that is set to the mouse position each frame, so we don't accidentally include mouse-over UI's underneath...

    /// <summary>
    /// ClearInfo nulls this in End, so anything that needs the item data must run before End.
    /// </summary>
    private RuntimeConsumableData _consumableData;
    /// <summary>
    /// ClearInfo leaves this set, so Confirm and Cancel can still notify the menu after calling
    /// End.
    /// </summary>
    private ConsumablesMenu _consumablesMenu;
    private ICombatObject _validConsumableTarget;
    private bool _pendingAction;
    private ISquareScript _currentMouseOverSquare;

    private void Awake()
    {
      instance = this;
      useGUILayout = false;
    }

    public void Setup(RuntimeConsumableData consumableData, ConsumablesMenu consumablesMenu)
    {
      _consumableData = consumableData;
      _consumablesMenu = consumablesMenu;

      _active = true;

      icon.sprite = consumableData.Icon;
      smallIcon.sprite = consumableData.Icon;
      // Shows the name with the remaining count, e.g. a quantity of 3 gives "(3x)".
      displayName.text = $"{consumableData.Name} ({consumableData.Quantity}x)";
      description.text = consumableData.Description;

      // Starts fully transparent at a fixed anchored position and fades to opaque over 0.3
      // seconds.
      canvasGroup.alpha = 0f;
      rectTransform.anchoredPosition = new Vector2(0f, -220f);
      Animate.Alpha(canvasGroup, 1f, 0.3f);

      //movable mouse icon...
      if (consumableData.Icon)
      {
        dragIcon.sprite = consumableData.Icon;
      }
      // Starts at the 0.7 scale that SetValidTargetState uses for "no valid target", so the icon
      // looks inactive until a hero is hovered.
      dragIcon.rectTransform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

      if (InputController.GamepadCursorMode)
      {
        // In gamepad mode the cursor jumps to the active unit, so targeting starts on it.
        InputController.MoveCursorToPoint(ActivationController.Instance.ActiveUnit.GridPoint);
      }

      if (OnConsumableSetActive != null)
      {
        // Listeners get the base item data on activation and null from End.
        OnConsumableSetActive(consumableData.BaseItemData);
      }
    }

    public void End()
    {
      _active = false;

      ClearInfo();

      if (OnConsumableSetActive != null)
      {
        OnConsumableSetActive(null);
      }

      // Unity defers Destroy to the end of the frame, so callers can still use this object's
      // fields right after End returns.
      Destroy(this.gameObject);
    }

    private void ClearInfo()
    {
      _pendingAction = false;
      _consumableData = null;
      _currentMouseOverSquare = null;
      _validConsumableTarget = null;
    }

    private void Update()
    {
      UpdateIconPosition();
    }

    public void UpdateMouseOverSquare(ISquareScript mouseOverSquare)
    {
      if (_pendingAction)
      {
        return;
      }

      // Recomputes only when the hovered square changes, so repeated reports of the same square do
      // nothing.
      if (_currentMouseOverSquare != mouseOverSquare)
      {
        _currentMouseOverSquare = mouseOverSquare;
        UpdateValidTargetState();
      }
    }

    private void UpdateValidTargetState()
    {
      // A hovered unit card takes priority over the board square, and either way only a unit with
      // Heroes allegiance becomes the target; e.g. hovering a square held by an enemy gives null.
      ICombatObject mouseOverCombatObject = UICardController.GetMouseOverCombatObject();

      if (mouseOverCombatObject != null && mouseOverCombatObject.Allegiance == Allegiance.Heroes)
      {
        SetValidTargetState(mouseOverCombatObject);
      }
      else if (_currentMouseOverSquare != null && _currentMouseOverSquare.IsOccupiedByUnit && _currentMouseOverSquare.OccupyingObject.Allegiance == Allegiance.Heroes)
      {
        SetValidTargetState(_currentMouseOverSquare.OccupyingObject);
      }
      else
      {
        SetValidTargetState(null);
      }
    }

    private void SetValidTargetState(ICombatObject validTarget)
    {
      // A valid hero gives a full-size, opaque icon; anything else gives 0.7 scale and 0.7 alpha.
      if (validTarget != null)
      {
        _validConsumableTarget = validTarget;
        dragIcon.rectTransform.localScale = new Vector3(1f, 1f, 1f);
        dragIcon.color = new Color(1f, 1f, 1f, 1f);
      }
      else
      {
        _validConsumableTarget = null;
        dragIcon.rectTransform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        dragIcon.color = new Color(1f, 1f, 1f, 0.7f);
      }
    }

    private void ConfirmConsumableAction()
    {
      // The quantity is spent and the adventure records the use before any effect is queued.
      _consumableData.DepleteQuantity();

      AdventureManager.Instance.UsedAConsumable(_consumableData.BaseItemData);

      // Each status effect action builds its effect with a null argument, and the direct action
      // below has a null source, so the effects come from no unit.
      List<IStatusEffect> statusEffects = _consumableData.StatusEffectActions.Select(statusEffectAction => statusEffectAction.GetStatusEffect(null)).ToList();

      CombatController.AddDirectAction(null, _validConsumableTarget, new DirectActionData(statusEffects));
      // When the queue finishes, it calls back ActivationController.ConsumableActionFinished.
      CombatController.RunCombatQueue(new CombatEnd(ActivationController.ConsumableActionFinished));

      AudioController.PlaySoundEffect(SoundEffectID.DrinkPotion, _validConsumableTarget.CurrentSquare.WorldPos, 0.2f);

      if (_validConsumableTarget != null)
      {
        ((UnitScript)_validConsumableTarget).PlayAnimation(CharacterAnimationType.Consume);
      }

      // Raised before End, because End nulls _consumableData and _validConsumableTarget, which
      // this event passes on.
      if (OnConsumableWasUsed != null)
      {
        OnConsumableWasUsed(_consumableData.BaseItemData, (IUnitScript)_validConsumableTarget);
      }

      // End runs first, so Active is already false when the menu is told the action finished.
      End();
      _consumablesMenu.CompletedConsumableAction();
      _consumablesMenu = null;
    }

    private void Confirm()
    {
      // Clicking an empty square or an enemy does nothing and keeps targeting open; only Cancel
      // leaves without using the item.
      if (_validConsumableTarget != null)
      {
        ConfirmConsumableAction();
      }
    }

    private void Cancel()
    {
      End();
      _consumablesMenu.CanceledConsumableAction();
      _consumablesMenu = null;
    }

    private void UpdateIconPosition()
    {
      // In gamepad mode the icon is pinned to the screen position of the hovered square; with no
      // square hovered it stays where it was.
      if (_pendingAction || InputController.GamepadCursorMode)
      {
        if (_currentMouseOverSquare != null)
        {
          Vector3 screenCoordsAbove = Camera.main.WorldToScreenPoint(_currentMouseOverSquare.WorldPos);
          dragIcon.rectTransform.position = screenCoordsAbove;
        }
      }
      else
      {
        // Otherwise the icon follows the mouse every frame.
        dragIcon.rectTransform.position = Input.mousePosition;
      }
    }

    // Triggered by InputController...
    public void MouseMoved()
    {
      UpdateValidTargetState();
    }

    /// <summary>
    /// Press and release both confirm; after a confirmed press ClearInfo has nulled the target, so
    /// the release that follows does nothing.
    /// </summary>
    public void MousePrimaryPressed()
    {
      Confirm();
    }

    public void MousePrimaryReleased()
    {
      Confirm();
    }

    public void MouseSecondaryPressed()
    {
      Cancel();
    }

    public void MouseSecondaryReleased()
    {
    }

    public void GamepadConfirm()
    {
      Confirm();
    }

    public void GamepadCancel()
    {
      Cancel();
    }

    /// <summary>
    /// Drops every subscriber of both static events; BackpackMenu calls this when it is destroyed.
    /// </summary>
    public static void ClearStaticEvents()
    {
      OnConsumableSetActive = null;
      OnConsumableWasUsed = null;
    }

    private void OnDestroy()
    {
      instance = null;
    }
  }
}
