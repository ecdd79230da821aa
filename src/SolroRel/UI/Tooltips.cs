/// <summary>
/// A class that handles the lifetime and display of tooltips for user reference.
/// </summary>

using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Abilities.TileEffects;
using SolroRel.ConsumableActions;
using SolroRel.GameStates;
using SolroRel.TurnOrderSystem;
using SolroRel.UnitGroups;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.UI
{
    /// <summary>
    /// Owns the tooltips on screen through one static instance. Each public ShowTooltip overload
    /// quietly does nothing when there is no instance. Otherwise it removes any current tooltips
    /// and then builds a text or content tooltip from its argument. Tooltips remove themselves
    /// through Remove when their lifetime expires, and Clear removes them all.
    /// </summary>
    public class Tooltips : MonoBehaviour
    {
        /// <summary>
        /// Overwritten by each Awake and reset in OnDestroy only by the object it points to.
        /// </summary>
        private static Tooltips _instance = null;

        [SerializeField, Header("Prefabs")]
        protected GameObject genericTextTooltipPrefab;
        [SerializeField] protected GameObject genericContentTooltipPrefab;

        /// <summary>
        /// Lists the tooltips created and not yet removed. Tooltips that are fading out are taken
        /// off the list right away, while their objects are destroyed later.
        /// </summary>
        protected List<UITooltip> activeTooltips = new List<UITooltip>();

        /// <summary>
        /// The fade length in seconds used whenever a tooltip is removed by this class.
        /// </summary>
        private const float DEFAULT_FADEOUT = 0.12f;

        private void Awake()
        {
            _instance = this;

            useGUILayout = false;
        }

        #region Ability tooltips

        /// <summary>
        /// Returns the new tooltip's GameObject, or null when no Tooltips instance exists.
        /// </summary>
        public static GameObject ShowTooltip(IAbility ability, Vector3 startingPos)
        {
            if (!_instance)
                return null;

            if (_instance.activeTooltips.Count > 0)
                _instance.RemoveAllTooltips();

            return _instance.CreateAbilityTooltip(ability, startingPos);
        }

        public static void ShowTooltip(List<IAbility> abilities, Vector3 startingPos)
        {
            if (!_instance)
                return;

            if (_instance.activeTooltips.Count > 0)
                _instance.RemoveAllTooltips();

            // The coroutine runs on the instance, so a later RemoveAllTooltips call stops it
            // through StopAllCoroutines, and any tooltips not yet shown never appear.
            _instance.StartCoroutine(_instance.DisplayAbilityToolTips(abilities, startingPos));
        }

        /// <summary>
        /// Consumes the caller's list: each ability is taken from index 0 and removed, so the list
        /// passed in is empty when the coroutine finishes. It is only partly emptied if the
        /// coroutine is stopped.
        /// </summary>
        protected IEnumerator DisplayAbilityToolTips(List<IAbility> abilities, Vector3 startingPos)
        {
            float height = 104f;
            int index = 0;

            while (abilities.Count > 0)
            {
                Vector3 pos = startingPos;
                // Each row is 104 units above the previous one. The third ability, at index 2,
                // gets startingPos.y + 208.
                pos.y += (height * index);
                CreateAbilityTooltip(abilities[0], pos);

                abilities.RemoveAt(0);
                index++;

                // Staggers each tooltip by 0.05 seconds. Removing the tooltips stops the stagger.
                yield return new WaitForSeconds(0.05f);
            }
        }

        protected GameObject CreateAbilityTooltip(IAbility ability, Vector3 position)
        {
            return CreateGenericContentTooltip(ability.Icon, ability.Name, ability.Description);
        }

        #endregion Ability tooltips

        #region Action die tooltips

        public static void ShowTooltip(ActionDiceFace actionDiceFace, Vector3 startingPos)
        {
            if (!_instance)
                return;

            if (_instance.activeTooltips.Count > 0)
                _instance.RemoveAllTooltips();

            _instance.CreateActionDiceTooltip(actionDiceFace, startingPos);
        }

        protected void CreateActionDiceTooltip(ActionDiceFace actionDiceFace, Vector3 position)
        {
            // The icon comes from IconManager for every face. The title and description stay as
            // "Title" and "Description" for any face the switch does not list.
            Sprite tooltipIcon = IconManager.GetSprite(actionDiceFace);
            string tooltipTitle = "Title";
            string tooltipDescription = "Description";
            switch (actionDiceFace)
            {
                case ActionDiceFace.PowerBonus:
                    tooltipTitle = "Power Bonus";
                    tooltipDescription = "Increases the power amount of Active Abilities by 1.";
                    break;

                case ActionDiceFace.PowerBonusX2:
                    tooltipTitle = "Power Bonus x2";
                    tooltipDescription = "Increases the power amount of Active Abilities by 2.";
                    break;

                case ActionDiceFace.BlockBonus:
                    tooltipTitle = "Block Bonus";
                    tooltipDescription = "Reduce damage of incoming abilites by 1.";
                    break;

                case ActionDiceFace.BlockBonusX2:
                    tooltipTitle = "Block Bonus x2";
                    tooltipDescription = "Reduce damage of incoming abilites by 2.";
                    break;

                case ActionDiceFace.MovementBonus:
                    tooltipTitle = "Movement Bonus";
                    tooltipDescription = "Increase movement range by 1 squares.";
                    break;

                case ActionDiceFace.MovementBonusX2:
                    tooltipTitle = "Movement Bonus x2";
                    tooltipDescription = "Increase movement range by 2 squares.";
                    break;

                case ActionDiceFace.Heal:
                    tooltipTitle = "Heal";
                    tooltipDescription = "Restores 1 health.";
                    break;

                case ActionDiceFace.HealX2:
                    tooltipTitle = "Heal x2";
                    tooltipDescription = "Restores 2 health.";
                    break;

                case ActionDiceFace.Skull:
                    tooltipTitle = "Skull";
                    tooltipDescription = "Allows the use of Skull Abilities.";
                    break;

                case ActionDiceFace.SkullX2:
                    tooltipTitle = "Skull x2";
                    tooltipDescription = "Allows the use of Skull Abilities.";
                    break;

                case ActionDiceFace.RedSpecial:
                    tooltipTitle = "Active Special";
                    tooltipDescription = "Allows the use of Active Abilities.";
                    break;

                case ActionDiceFace.BlueSpecial:
                    tooltipTitle = "Passive Special";
                    tooltipDescription = "Allows the use of Passive Abilities.";
                    break;
            }
            CreateGenericContentTooltip(tooltipIcon, tooltipTitle, tooltipDescription);
        }

        #endregion Action die tooltips

        #region Status Effect tooltips

        public static void ShowTooltip(IStatusEffect statusEffect, Vector3 startingPos)
        {
            if (!_instance)
                return;

            if (_instance.activeTooltips.Count > 0)
                _instance.RemoveAllTooltips();

            _instance.CreateStatusEffectTooltip(statusEffect, startingPos);
        }

        protected void CreateStatusEffectTooltip(IStatusEffect statusEffect, Vector3 position)
        {
            CreateGenericContentTooltip(statusEffect.Sprite, statusEffect.Name, statusEffect.Description);
        }

        #endregion Status Effect tooltips

        #region Tile Effect tooltips

        public static void ShowTooltip(ITileEffect tileEffect, Vector3 startingPos)
        {
            if (!_instance)
                return;

            if (_instance.activeTooltips.Count > 0)
                _instance.RemoveAllTooltips();

            _instance.CreateTileEffectTooltip(tileEffect, startingPos);
        }

        protected void CreateTileEffectTooltip(ITileEffect tileEffect, Vector3 position)
        {
            CreateGenericContentTooltip(tileEffect.Sprite, tileEffect.Name, tileEffect.Description);
        }

        #endregion Tile Effect tooltips

        #region Consumable item tooltips

        public static void ShowTooltip(RuntimeConsumableData consumableData, Vector3 startingPos)
        {
            if (!_instance)
                return;

            if (_instance.activeTooltips.Count > 0)
                _instance.RemoveAllTooltips();

            _instance.CreateConsumableItemTooltip(consumableData, startingPos);
        }

        protected void CreateConsumableItemTooltip(RuntimeConsumableData consumableData, Vector3 position)
        {
            CreateGenericContentTooltip(consumableData.Icon, consumableData.Name, consumableData.Description);
        }

        #endregion Consumable item tooltips

        #region TurnOrder tooltips

        public static void ShowTooltip(TurnOrderToken turnOrderToken, Vector3 startingPos)
        {
            if (!_instance)
                return;

            if (_instance.activeTooltips.Count > 0)
                _instance.RemoveAllTooltips();

            _instance.CreateTurnOrderTokenTooltip(turnOrderToken, startingPos);
        }

        protected void CreateTurnOrderTokenTooltip(TurnOrderToken turnOrderToken, Vector3 position)
        {
            Sprite tooltipIcon = turnOrderToken.Icon;
            string tooltipTitle = "Title";
            string tooltipDescription = "Description";
            // Chosen by the token's group type. Any type not listed keeps the placeholder title
            // and description.
            switch (turnOrderToken.GroupType)
            {
                case UnitGroupType.Hero:
                    tooltipTitle = "Hero Activation";
                    tooltipDescription = "Heroes are powerful single units.";
                    break;

                case UnitGroupType.Squad:
                    tooltipTitle = "Consul Squad Activation";
                    tooltipDescription = "Squads are unit groups that have a leader.";
                    break;

                case UnitGroupType.Pack:
                    tooltipTitle = "Consul Pack Activation";
                    tooltipDescription = "Packs are unit groups that do not have a leader.";
                    break;

                case UnitGroupType.SpawnPoint:
                    tooltipTitle = "Consul Spawner Activation";
                    tooltipDescription = "Spawners summon more units onto the battlefield over time.";
                    break;
            }
            CreateGenericContentTooltip(tooltipIcon, tooltipTitle, tooltipDescription);
        }

        #endregion TurnOrder tooltips

        #region Objective tooltips

        public static void ShowObjectiveTooltip(string displayText)
        {
            if (!_instance)
                return;

            if (_instance.activeTooltips.Count > 0)
                _instance.RemoveAllTooltips();

            // Existing tooltips are removed before this check, so a request that is refused still
            // clears whatever was showing.
            if (!_instance._objectiveTooltipsAreAllowed)
                return;

            _instance.CreateGenericTextTooltip(displayText);
        }

        /// <summary>
        /// Objective tooltips are allowed only when the active unit is neither being dragged nor
        /// aiming.
        /// </summary>
        private bool _objectiveTooltipsAreAllowed
        {
            get { return !ActionController.IsDraggingActiveUnit && !ActionController.ActiveUnitIsAiming; }
        }

        #endregion Objective tooltips

        #region Simple String Tooltip

        public static void ShowTooltip(string displayText)
        {
            if (!_instance)
                return;

            if (_instance.activeTooltips.Count > 0)
                _instance.RemoveAllTooltips();

            _instance.CreateGenericTextTooltip(displayText);
        }

        #endregion Simple String Tooltip

        #region Creating Tooltip Objects

        private void CreateGenericTextTooltip(string displayText)
        {
            // The tooltip is created at the origin and parented with false, which keeps its
            // prefab-local layout under this object.
            GameObject go = Instantiate(genericTextTooltipPrefab, Vector3.zero, Quaternion.identity);
            RectTransform rect = go.GetComponent<RectTransform>();
            rect.SetParent(transform, false);

            GenericTextTooltip genericTooltip = go.GetComponent<GenericTextTooltip>();
            genericTooltip.Setup(displayText);
            // The tooltip is listed before it fades in, so removing all tooltips right away still
            // reaches it.
            activeTooltips.Add(genericTooltip);
            genericTooltip.FadeIn(0.2f);
        }

        private GameObject CreateGenericContentTooltip(Sprite icon, string title, string displayText)
        {
            GameObject go = Instantiate(genericContentTooltipPrefab, Vector3.zero, Quaternion.identity);
            RectTransform rect = go.GetComponent<RectTransform>();
            rect.SetParent(transform, false);

            GenericContentTooltip genericTooltip = go.GetComponent<GenericContentTooltip>();
            genericTooltip.Setup(icon, title, displayText);
            activeTooltips.Add(genericTooltip);
            genericTooltip.FadeIn(0.2f);
            return go;
        }

        #endregion Creating Tooltip Objects

        #region Manually Removing active tooltips

        /// <summary>
        /// This is the route a tooltip takes when its own lifetime runs out.
        /// </summary>
        public static void Remove(UITooltip tooltip)
        {
            if (!_instance)
                return;

            _instance.RemoveTooltip(tooltip);
        }

        protected void RemoveTooltip(UITooltip tooltip)
        {
            // FadeOut runs only on a tooltip that is still active. The tooltip is dropped from the
            // list either way.
            if (tooltip.Active)
                tooltip.FadeOut(DEFAULT_FADEOUT);

            activeTooltips.Remove(tooltip);
        }

        protected void RemoveAllTooltips()
        {
            // Stops any staggered ability display still running, so no new tooltips appear after
            // the clear.
            StopAllCoroutines();
            // Each pass removes index 0, so the loop ends once the list is empty.
            while (activeTooltips.Count > 0)
            {
                UITooltip tooltip = activeTooltips[0];
                if (tooltip.Active)
                    tooltip.FadeOut(DEFAULT_FADEOUT);

                activeTooltips.Remove(tooltip);
            }
            activeTooltips = new List<UITooltip>();
        }

        public static void Clear()
        {
            if (!_instance)
                return;

            _instance.RemoveAllTooltips();
        }

        #endregion Manually Removing active tooltips

        #region Preventing Memory Leaks

        private void OnDestroy()
        {
            // Only the current instance clears the static field, so destroying an older or
            // duplicate Tooltips leaves the active one in place.
            if (_instance == this)
                _instance = null;
        }

        #endregion Preventing Memory Leaks
    }
}
