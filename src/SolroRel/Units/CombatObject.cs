/*
 * Holds the board, selection, activation, dice and removal state shared by units and spawn points,
 * leaving names, rank, dice data, combat resolution and health to subclasses. The active and
 * selection setters change their flag and raise the matching event, and skip both when the flag
 * already has that value. Unit groups read IsValidTarget, Active, Selected, MouseOver and
 * HasActivatedThisRound, call OnStatChange on every member, and a squad listens to its leader's
 * OnUnitDied. Death and RemoveUnit each set a flag, fire their event, free the square and then
 * destroy the GameObject.
 */
using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.DiceSystem;
using SolroRel.UnitGroups;
using UnityEngine;

namespace SolroRel.Units
{
    /// <summary>
    /// The shared state of everything that fights on the board. Units and spawn points derive from it.
    /// </summary>
    public abstract class CombatObject : MonoBehaviour, ICombatObject
    {
        #region Serialized Fields

        [SerializeField] [Header("Graphics")]
        protected Transform graphicsRoot;

        #endregion

        #region Protected Fields

        /// <summary>
        /// While this is null, Allegiance reports None.
        /// </summary>
        protected IPlayer player;
        protected StatusEffectsHost status;
        /// <summary>
        /// GridPoint reads through this without a null check, so it must not be called before a
        /// square is set.
        /// </summary>
        protected ISquareScript currentSquare;
        /// <summary>
        /// Set by UnitGroup.AddMembers; null means ungrouped, which is how UnitGroupController
        /// picks out objects that still need a group.
        /// </summary>
        protected UnitGroup currentUnitGroup;
        /// <summary>
        /// None means no die is assigned; ClearAssignedActionDice resets to it.
        /// </summary>
        protected ActionDiceFace assignedDice = ActionDiceFace.None;

        /// <summary>
        /// Only objects with this set clear their square during removal.
        /// </summary>
        protected bool occupiesSquare;
        protected bool active;
        protected bool selected;
        protected bool mouseOver;
        /// <summary>
        /// Together with wasRemoved this decides IsValidTarget; once either is set, hover changes
        /// are ignored and groups stop counting the object as living.
        /// </summary>
        protected bool dead;
        protected bool wasRemoved;
        /// <summary>
        /// Set by ActivationComplete; UnitGroup.NonActivatedMemberCount counts only members where
        /// this is false.
        /// </summary>
        protected bool hasActivatedThisRound;
        protected bool activationInProgress;

        /// <summary>
        /// Exposed through Scattering; UnitGroup checks it after SetScatterState to decide whether
        /// to log a scatter.
        /// </summary>
        protected bool scattering;
        protected bool showingScatterEffect;
        protected GameObject scatterParticle;

        #endregion

        /// <summary>
        /// Starts true and changes only when UpdateShowDiceAssignmentFlag runs.
        /// </summary>
        private bool _showAssignedDice = true;

        #region Properties

        public abstract string Name { get; }
        public abstract string DefaultName { get; }
        public abstract string UniqueID { get; }
        public abstract UnitRank Rank { get; }

        public IPlayer Player
        {
            get { return player; }
        }

        public Allegiance Allegiance
        {
            get { return player != null ? player.Allegiance : Allegiance.None; }
        }

        public StatusEffectsHost Status
        {
            get { return status; }
        }

        public ISquareScript CurrentSquare
        {
            get { return currentSquare; }
        }

        public GridPoint GridPoint
        {
            get { return currentSquare.GridPoint; }
        }

        public UnitGroup UnitGroup
        {
            get { return currentUnitGroup; }
            // Assigned by UnitGroup.AddMembers for each member it takes in.
            set { currentUnitGroup = value; }
        }

        public ActionDiceFace AssignedDice
        {
            get { return assignedDice; }
        }

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        public bool Active
        {
            get { return active; }
        }

        public bool HasActivatedThisRound
        {
            get { return hasActivatedThisRound; }
        }

        public bool Selected
        {
            get { return selected; }
        }

        public bool MouseOver
        {
            get { return mouseOver; }
        }

        public bool Scattering
        {
            get { return scattering; }
        }

        public bool IsValidTarget
        {
            get { return !dead && !wasRemoved; }
        }

        /// <summary>
        /// Whether a newly assigned die is shown above the object. Enemy dice are shown only when the
        /// difficulty lets the players see the enemy's assignment.
        /// </summary>
        public bool ShowAssignedDice
        {
            get { return _showAssignedDice; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised only through the invokers below; ClearEvents drops every subscriber at once.
        /// </summary>
        public event StatsChanged OnStatsChanged;
        public event UnitHasDied OnUnitDied;
        public event UnitWasRemoved OnUnitWasRemoved;
        public event SetActive OnSetActive;
        public event MouseOver OnMouseOver;
        public event Selected OnSelected;
        public event Focused WasFocused;

        #endregion

        #region Board

        public virtual void SetSquare(ISquareScript squareScript)
        {
            currentSquare = squareScript;
        }

        /// <summary>
        /// Repeated calls raise OnSetActive only when the flag actually changes.
        /// </summary>
        public virtual void SetToActive()
        {
            if (active)
                return;

            active = true;
            InvokeOnSetActive();
        }

        public virtual void SetToInactive()
        {
            if (!active)
                return;

            active = false;
            InvokeOnSetActive();
        }

        /// <summary>
        /// As with activation, OnSelected fires only on a real change.
        /// </summary>
        public virtual void Select()
        {
            if (selected)
                return;

            selected = true;
            InvokeOnSelected();
        }

        public virtual void Unselect()
        {
            if (!selected)
                return;

            selected = false;
            InvokeOnSelected();
        }

        /// <summary>
        /// Unlike Select, this raises OnMouseOver on every call, even when the value is unchanged.
        /// </summary>
        public virtual void SetMouseOver(bool mouseOver)
        {
            if (!IsValidTarget)
                return;

            this.mouseOver = mouseOver;
            InvokeOnMouseOver();
        }

        /// <summary>
        /// Always passes true to subscribers.
        /// </summary>
        public void Focus()
        {
            if (WasFocused != null)
                WasFocused(true);
        }

        #endregion

        #region Dice and Activation

        /// <summary>
        /// Raises OnStatsChanged so subscribers see the newly assigned die.
        /// </summary>
        public virtual void AssignActionDice(ActionDiceFace newActionDice)
        {
            assignedDice = newActionDice;
            OnStatChange();
        }

        protected virtual void ClearAssignedActionDice()
        {
            assignedDice = ActionDiceFace.None;
            OnStatChange();
        }

        public abstract IActionDiceData GetDiceData();

        /// <summary>
        /// Marking the object activated lowers its group's NonActivatedMemberCount by one.
        /// </summary>
        public virtual void ActivationComplete()
        {
            activationInProgress = false;
            hasActivatedThisRound = true;
        }

        public abstract void ResetTurnProperties();

        protected void UpdateShowDiceAssignmentFlag()
        {
            // The order of the checks avoids reading a missing manager or difficulty. Example: a
            // Consul object with a manager whose difficulty has SeeEnemyDiceAssignment false gives
            // false; any other allegiance, a missing manager or a missing difficulty gives true.
            _showAssignedDice = Allegiance != Allegiance.Consul
                || Adventures.AdventureManager.InstanceIsNull
                || Adventures.AdventureManager.Instance.DifficultySetting == null
                || Adventures.AdventureManager.Instance.DifficultySetting.SeeEnemyDiceAssignment;
        }

        #endregion

        #region Combat

        /// <summary>
        /// An object is hit by its own abilities only when they target Self, by its allies' only when
        /// they target Allies, and by anyone else's only when they target Enemies.
        /// </summary>
        protected bool ThisIsAValidTarget(Allegiance sourceAllegiance, CombatActionData combatActionData)
        {
            ValidTargets required;
            // The source check comes first, so an object using an ability on itself needs Self
            // rather than Allies.
            if (ReferenceEquals(combatActionData.Source, this))
                required = ValidTargets.Self;
            else if (sourceAllegiance == Allegiance)
                required = ValidTargets.Allies;
            else
                required = ValidTargets.Enemies;

            // ValidTargets is tested as bit flags. Example: data allowing Allies and Enemies, with
            // this object as the source, requires Self, the AND is 0 and the object is not a
            // target.
            return (combatActionData.ValidTargets & required) != 0;
        }

        public abstract CombatActionData GenerateAttackData(IAbilityComponent abilityComponent);
        public abstract void ResolveCombatAbilityAction(ICombatObject source, CombatActionData combatActionData, AbilityAction abilityAction);
        public abstract void ResolveDirectCombatAction(ICombatObject source, DirectActionData directActionData);
        public abstract void DirectHealthChange(int amount);
        public abstract void DirectArmorChange(int amount);
        protected abstract void AdjustCurrentHealth(int delta);

        #endregion

        #region Removal

        /// <summary>
        /// dead is set before OnUnitDied fires, so listeners already see IsValidTarget false. A
        /// squad's LeaderHasDied therefore leaves the dead leader out of LivingMembers.
        /// </summary>
        public virtual void Death()
        {
            dead = true;
            InvokeOnDeathEvent();
            PrepareUnitForRemoval();
            Destroy(gameObject);
        }

        /// <summary>
        /// Fires OnUnitWasRemoved instead of OnUnitDied, so a squad whose leader is removed this
        /// way does not scatter through LeaderHasDied.
        /// </summary>
        public virtual void RemoveUnit()
        {
            wasRemoved = true;
            InvokeOnRemovedEvent();
            PrepareUnitForRemoval();
            Destroy(gameObject);
        }

        /// <summary>
        /// Frees the square and hides the circles; the object stays in the scene until destroyed.
        /// </summary>
        protected virtual void PrepareUnitForRemoval()
        {
            // Cleared directly rather than through the setters, so OnSetActive, OnSelected and
            // OnMouseOver do not fire during removal.
            active = false;
            selected = false;
            mouseOver = false;
            ClearAllUnitCircles();

            // The square is cleared only while this object is still its occupant, so a square
            // already taken by another object keeps that occupant.
            if (occupiesSquare && currentSquare != null && ReferenceEquals(currentSquare.OccupyingObject, this))
                currentSquare.ClearOccupation();
        }

        protected abstract void ClearAllUnitCircles();

        #endregion

        #region Event Invokers

        /// <summary>
        /// Public so UnitGroup.UpdateGroupState can make every member raise OnStatsChanged.
        /// </summary>
        public void OnStatChange()
        {
            if (OnStatsChanged != null)
                OnStatsChanged();
        }

        protected void InvokeOnDeathEvent()
        {
            if (OnUnitDied != null)
                OnUnitDied();
        }

        protected void InvokeOnRemovedEvent()
        {
            if (OnUnitWasRemoved != null)
                OnUnitWasRemoved();
        }

        protected void InvokeOnSetActive()
        {
            if (OnSetActive != null)
                OnSetActive(active);
        }

        protected void InvokeOnMouseOver()
        {
            if (OnMouseOver != null)
                OnMouseOver(mouseOver);
        }

        protected void InvokeOnSelected()
        {
            if (OnSelected != null)
                OnSelected(selected);
        }

        /// <summary>
        /// This also removes a squad's LeaderHasDied handler if the object is its leader.
        /// </summary>
        protected virtual void ClearEvents()
        {
            OnStatsChanged = null;
            OnUnitDied = null;
            OnUnitWasRemoved = null;
            OnSetActive = null;
            OnMouseOver = null;
            OnSelected = null;
            WasFocused = null;
        }

        #endregion
    }
}
