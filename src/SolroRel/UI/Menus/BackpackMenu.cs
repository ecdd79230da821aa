/*
 * Runs the backpack button that opens the consumables menu and shows whether a consumable can be
 * used right now. On Awake it groups the adventure's consumables into one runtime entry per unique
 * identifier, each with a count. It listens to game state, turn order and unit activation events,
 * and after each one recomputes the button's look from CanUseConsumableItem, which
 * ConsumableMenuItem also checks before accepting a press. A flag set by UnitUsedAConsumableAction
 * blocks further use until a unit ends its activation. Clicks toggle the menu through
 * GameSceneMenuController.
 */
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using SolroRel.ConsumableActions;
using SolroRel.CombatEvent;
using SolroRel.GameStates;
using SolroRel.SFX;
using SolroRel.Tutorials;
using SolroRel.TurnOrderSystem;
using SolroRel.UI.UnitUI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SolroRel.UI.Menus
{
  public class BackpackMenu : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
  {
    [SerializeField]
    [Header("UI Elements")]
    private CanvasGroup _mainCanvasGroup;
    [SerializeField]
    private GameObject _outline;

    private Material _backpackUIMaterial;
    private bool _open;
    private bool _toggledOpen;
    private bool _mouseOver;
    private bool _highlightBackpack;
    private bool _unitUsedAConsumableActionThisTurn;
    private List<RuntimeConsumableData> _runtimeConsumableData = new List<RuntimeConsumableData>();

    private static BackpackMenu _instance = null;
    public static BackpackMenu Instance { get => _instance; }
    /// <summary>
    /// All five must hold: primary action phase, human turn, non-empty backpack, no consumable used
    /// since a unit last ended its activation, and no targeting in progress.
    /// </summary>
    public bool CanUseConsumableItem => GameController.CurrentGameStateID == GameStateID.PrimaryActionPhase && TurnOrder.IsHumanTurn && !BackpackIsEmpty && !UnitUsedAConsumableActionThisTurn && !ConsumableActionController.Active;
    /// <summary>
    /// With no tutorial controller or no active tutorial, highlighting is allowed.
    /// </summary>
    private bool AllowBackpackHighlighting => TutorialController.Instance && TutorialController.Instance.ActiveTutorial ? TutorialController.Instance.ActiveTutorial.AllowBackpackMenu : true;
    /// <summary>
    /// Returns a copy, so callers can change the list without touching the backpack; the list is
    /// empty when there is no instance.
    /// </summary>
    public static List<RuntimeConsumableData> Consumables => _instance != null ? new List<RuntimeConsumableData>(_instance._runtimeConsumableData) : new List<RuntimeConsumableData>();
    private bool BackpackIsEmpty => _runtimeConsumableData.Count <= 0;
    public static bool IsOpen => _instance != null ? _instance._open : false;
    public bool UnitUsedAConsumableActionThisTurn => _unitUsedAConsumableActionThisTurn;

    private void Awake()
    {
      _instance = this;

      useGUILayout = false;

      // Skipped when there is no AdventureManager, which leaves the list empty and logs the
      // warning below.
      if (AdventureManager.Instance && AdventureManager.Instance.GetAvailableConsumables().Count > 0)
      {
        GenerateRuntimeConsumables(AdventureManager.Instance.GetAvailableConsumables());
      }

      if (Consumables.Count == 0)
      {
        Debug.LogWarning("Warning! We didn't bring any consumables along for this quest!");
      }
    }

    private void Start()
    {
      Image image = GetComponent<Image>();
      // The material is copied so the SetFloat calls in UpdateBackpackState change only this
      // button and not every user of the shared material; OnDestroy destroys the copy.
      _backpackUIMaterial = new Material(image.material);
      image.material = _backpackUIMaterial;

      CombatEvents.OnUnitEndedActivation += OnUnitEndedActivation;
      GameController.OnGameStateChanged += OnGameStateChanged;
    }

    private void OnGameStateChanged(GameStateID gameStateID)
    {
      if (TurnOrder.Instance)
      {
        // Turn order changes are listened to only during the primary action phase; any other state
        // unsubscribes.
        if (gameStateID == GameStateID.PrimaryActionPhase)
        {
          TurnOrder.Instance.OnTurnOrderChanged += OnTurnOrderChanged;
        }
        else
        {
          TurnOrder.Instance.OnTurnOrderChanged -= OnTurnOrderChanged;
        }
      }

      UpdateBackpackState();
    }

    private void OnTurnOrderChanged()
    {
      // Each turn order change arms the highlight outline unless the menu is open or a tutorial
      // blocks the backpack; Open clears it again.
      if (!_highlightBackpack && !_open && AllowBackpackHighlighting)
      {
        _highlightBackpack = true;
      }

      UpdateBackpackState();
    }

    private void OnUnitEndedActivation(Units.ICombatObject combatObject)
    {
      // Any unit ending its activation lifts the one-consumable limit.
      if (_unitUsedAConsumableActionThisTurn)
      {
        _unitUsedAConsumableActionThisTurn = false;
      }

      UpdateBackpackState();
    }

    private void GenerateRuntimeConsumables(List<Loot.Consumables.ConsumableItemData> consumableItemData)
    {
      _runtimeConsumableData = new List<RuntimeConsumableData>();

      // Groups by identifier: e.g. [A, B, A, null] drops the null, counts A twice, removes both A
      // entries, then counts B once. That gives A with 2 and B with 1, in order of first
      // appearance, each built from the first instance found.
      consumableItemData = consumableItemData.Where(data => data != null).ToList();

      while (consumableItemData.Count > 0)
      {
        Loot.Consumables.ConsumableItemData consumableItemDataForCloning = consumableItemData[0];
        string uniqueID = consumableItemDataForCloning.UniqueIdentifier;

        int quantity = consumableItemData.Count(data => data.UniqueIdentifier.Equals(uniqueID));

        _runtimeConsumableData.Add(new RuntimeConsumableData(consumableItemDataForCloning, quantity));

        consumableItemData = consumableItemData.Where(data => !data.UniqueIdentifier.Equals(uniqueID)).ToList();
      }
    }

    public void UnitUsedAConsumableAction()
    {
      _unitUsedAConsumableActionThisTurn = true;

      UpdateBackpackState();
    }

    public static void OpenBackpack()
    {
      if (!_instance)
      {
        return;
      }

      _instance.Open();
    }

    public static void CloseBackpack()
    {
      if (!_instance)
      {
        return;
      }

      _instance.Close();
    }

    private void Open()
    {
      // A tutorial that disallows the backpack blocks opening, even through the static
      // OpenBackpack.
      if (TutorialController.Instance && TutorialController.Instance.ActiveTutorial && !TutorialController.Instance.ActiveTutorial.AllowBackpackMenu)
      {
        return;
      }

      if (_open)
      {
        return;
      }

      _open = true;
      // Set so the next click closes the backpack even if it was opened from elsewhere.
      _toggledOpen = true;

      GameSceneMenuController.Instance.ShowMenu(GameSceneMenuID.ConsumableItems, false);

      if (_highlightBackpack)
      {
        _highlightBackpack = false;
        UpdateBackpackState();
      }
    }

    private void Close()
    {
      // The menu stays open while a consumable is being targeted.
      if (ConsumableActionController.Active)
      {
        return;
      }

      if (!_open)
      {
        return;
      }

      _open = false;
      _toggledOpen = false;

      GameSceneMenuController.CloseMenu(GameSceneMenuID.ConsumableItems);
    }

    private void UpdateBackpackState()
    {
      // When usable: alpha 1, _EffectAmount 0, and the outline only if a highlight is armed. When
      // not: alpha 0.9, _EffectAmount 1, and no outline.
      if (CanUseConsumableItem)
      {
        _mainCanvasGroup.alpha = 1f;

        _backpackUIMaterial.SetFloat("_EffectAmount", 0f);
        _outline.SetActive(_highlightBackpack);
      }
      else
      {
        _mainCanvasGroup.alpha = 0.9f;

        _backpackUIMaterial.SetFloat("_EffectAmount", 1f);
        _outline.SetActive(false);
      }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
      // The guards keep repeated enter or exit events from showing or clearing the tooltip twice.
      if (_mouseOver)
      {
        return;
      }

      _mouseOver = true;

      // The text is built once on entry, so it does not change while the pointer stays over the
      // button.
      Tooltips.ShowTooltip(BuildTooltip());
    }

    public void OnPointerExit(PointerEventData eventData)
    {
      if (!_mouseOver)
      {
        return;
      }

      _mouseOver = false;

      Tooltips.Clear();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
      // Click toggles open or closed; if Open or Close is refused the toggle flag can differ from
      // _open.
      _toggledOpen = !_toggledOpen;

      if (_toggledOpen)
      {
        Open();
      }
      else
      {
        Close();
      }
    }

    private string BuildTooltip()
    {
      // Reasons are checked in order and only the first failing one is shown; e.g. an empty
      // backpack outside the action phase reports only the empty message. Active targeting has no
      // message and falls through to the plain title.
      if (BackpackIsEmpty)
      {
        return "Backpack - Consumable Item Menu\n<color=red><i>Backpack is empty!</i></color>";
      }
      if (GameController.CurrentGameStateID != GameStateID.PrimaryActionPhase)
      {
        return "Backpack - Consumable Item Menu\n<color=red><i>Only available during Unit Activation Phase!</i></color>";
      }
      else if (!TurnOrder.IsHumanTurn)
      {
        return "Backpack - Consumable Item Menu\n<color=red><i>Only available during Hero Turn</i></color> <sprite name=\"Hero_Token\">";
      }
      else if (UnitUsedAConsumableActionThisTurn)
      {
        return "Backpack - Consumable Item Menu\n<color=red><i>A unit already used a consumble this turn!</i></color>";
      }
      return "Backpack - Consumable Item Menu";
    }

    private void OnDestroy()
    {
      // Clears the static slot only if it still points here, so a newer backpack's reference is
      // kept.
      if (_instance == this)
        _instance = null;
      // Destroys the material copy made in Start and removes every subscription, so no handler
      // runs on a destroyed object.
      Destroy(_backpackUIMaterial);
      CombatEvents.OnUnitEndedActivation -= OnUnitEndedActivation;
      GameController.OnGameStateChanged -= OnGameStateChanged;

      if (TurnOrder.Instance)
      {
        TurnOrder.Instance.OnTurnOrderChanged -= OnTurnOrderChanged;
      }

      // Also removes all listeners of ConsumableActionController's static events.
      ConsumableActionController.ClearStaticEvents();
    }
  }
}
