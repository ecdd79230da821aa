using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Underbite.Animation;

using SolroRel.Abilities;
using SolroRel.GameStates;
using SolroRel.UI.Menus;
using SolroRel.Units;
using SolroRel.Units.UnitActions;

namespace SolroRel.UI
{
    /// <summary>
    /// Shows the game scene's menus from their prefabs, one per GameSceneMenuID, and closes them.
    /// The last menu shown gets the input first.
    /// </summary>
    public class GameSceneMenuController : MonoBehaviour
    {
        [SerializeField, Header("Menu Prefabs")]
        private List<MenuScript> _menuPrefabs = new List<MenuScript>();

        private readonly List<MenuScript> _openMenus = new List<MenuScript>();

        private static GameSceneMenuController _instance = null;
        public static GameSceneMenuController Instance { get { return _instance; } }

        /// <summary>
        /// The open menu that input goes to first, or null when no menu is open.
        /// </summary>
        public static MenuScript ActiveMenu
        {
            get { return _instance && _instance._openMenus.Count > 0 ? _instance._openMenus[_instance._openMenus.Count - 1] : null; }
        }

        public static bool CameraControlsLocked
        {
            get { return _instance && _instance._openMenus.Any(menu => menu.LockCameraControls); }
        }

        /// <summary>
        /// True when no menu is open or the active menu lets the mouse indicator follow the cursor.
        /// </summary>
        public static bool AllowsMouseIndicatorUpdate
        {
            get { return ActiveMenu == null || ActiveMenu.AllowsMouseIndicatorUpdate; }
        }

        private void Awake()
        {
            _instance = this;
            useGUILayout = false;
        }

        /// <summary>
        /// Hands the input to the active menu; true when that menu keeps it from the game, because
        /// it absorbs input or forces a decision.
        /// </summary>
        public static bool SendInput(Action<MenuScript> input)
        {
            MenuScript menu = ActiveMenu;
            if (menu == null)
            {
                return false;
            }

            input(menu);

            return menu.ForcedDecision || menu.AbsorbsInput;
        }

        /// <summary>
        /// A menu that is already open stays as it is.
        /// </summary>
        public void ShowMenu(GameSceneMenuID menuID, bool closeOpenMenus)
        {
            if (closeOpenMenus)
            {
                CloseAllMenus();
            }

            if (_openMenus.Any(menu => menu.MenuID == menuID))
            {
                return;
            }

            CreateMenu(menuID).Show();
        }

        public static void ShowConfirmationPopup(string displayText, ConfirmAction confirmAction, CancelAction cancelAction)
        {
            if (!_instance)
            {
                return;
            }

            ConfirmationPopup popup = (ConfirmationPopup)_instance.CreateMenu(GameSceneMenuID.ConfirmationPopup);
            popup.Setup(_instance, displayText, confirmAction, cancelAction);
            popup.Show();
        }

        public static void ShowActionConfirmation(Vector3 anchorPoint, ConfirmAction confirmAction, CancelAction cancelAction)
        {
            if (!_instance)
            {
                return;
            }

            CloseMenu(GameSceneMenuID.ActionConfirmation);

            ActionConfirmationUI actionConfirmation = (ActionConfirmationUI)_instance.CreateMenu(GameSceneMenuID.ActionConfirmation);
            actionConfirmation.Setup(anchorPoint, confirmAction, cancelAction);
            actionConfirmation.Show();
        }

        /// <summary>
        /// Lists moving, the active unit's cast abilities and ending its activation.
        /// </summary>
        public void ShowActionWheelForUnit(ActivationController activationController)
        {
            UnitScript unit = activationController.ActiveUnit;
            if (unit == null)
            {
                return;
            }

            CloseMenu(GameSceneMenuID.UnitActionWheel);

            List<UnitAction> unitActions = new List<UnitAction> { new UnitStepAction(UnitActionType.Move, "Move", new ActionCost(true, false)) };
            unitActions.AddRange(unit.GetAbilities(AbilityTriggerType.OnCast)
                .Select(ability => new UnitAbilityAction(new ActionCost(false, true), ability)));
            unitActions.Add(new UnitStepAction(UnitActionType.EndTurn, "End Turn", new ActionCost(false, false)));

            UnitActionWheel actionWheel = (UnitActionWheel)CreateMenu(GameSceneMenuID.UnitActionWheel);
            actionWheel.Setup(unit, unitActions, activationController.UnitActionSelected);
            actionWheel.Show();
        }

        public static void CloseMenu(GameSceneMenuID menuID)
        {
            if (!_instance)
            {
                return;
            }

            MenuScript menu = _instance._openMenus.LastOrDefault(openMenu => openMenu.MenuID == menuID);
            if (menu != null)
            {
                CloseMenu(menu);
            }
        }

        public static void CloseMenu(MenuScript menu)
        {
            if (_instance)
            {
                _instance._openMenus.Remove(menu);
            }

            menu.CloseAndDestroy();
        }

        private void CloseAllMenus()
        {
            foreach (MenuScript menu in _openMenus.ToList())
            {
                CloseMenu(menu);
            }
        }

        private MenuScript CreateMenu(GameSceneMenuID menuID)
        {
            MenuScript menu = Instantiate(_menuPrefabs.First(prefab => prefab.MenuID == menuID));
            menu.transform.SetParent(transform, false);
            _openMenus.Add(menu);
            return menu;
        }

        private void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
