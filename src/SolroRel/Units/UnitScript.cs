/*
 * Runs one combat unit on the grid. It wraps an IUnitData record, derives health, armor and
 * movement from it scaled by the adventure difficulty, and turns offensive, supportive and direct
 * actions into block, armor and health changes. Setup must run first, because almost every member
 * reads _unitData and the status host that Setup creates; Start then asks the floating UI and card
 * controllers for this unit's views. Selection, activation, mouseover and scatter state drive the
 * three unit circles and the animation controller, and most state changes end in OnStatChange.
 * Death and RemoveUnit both go through PrepareUnitForRemoval, which unregisters the unit before
 * the object is destroyed.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Adventures;
using SolroRel.AI;
using SolroRel.Combat;
using SolroRel.CombatEvent;
using SolroRel.DiceSystem;
using SolroRel.FloatingTextSystem;
using SolroRel.GameStates;
using SolroRel.ItemSystems.Equipment;
using SolroRel.SFX;
using SolroRel.UI;
using SolroRel.Units.UnitEffects;
using SolroRel.UnitGroups;
using SolroRel.VFX;
using SolroRel.Zones;
using Underbite.Animation;
using UnityEngine;

#endregion

namespace SolroRel.Units
{
    /// <summary>
    /// Fields used here without being declared, such as player, status, currentSquare, active,
    /// selected, scattering, dead and assignedDice, come from the CombatObject base class.
    /// </summary>
    public class UnitScript : CombatObject, IUnitScript
    {
        #region Private Constants

        /// <summary>
        /// Upper bound for currentAggro. AdjustAggro clamps every change into 0..MAX_AGGRO, so a
        /// unit at 8 that gains 2 ends at 9.
        /// </summary>
        private const int MAX_AGGRO = 9;

        #endregion

        #region Serialized Fields

        /// <summary>
        /// Drawn in activeColor while the unit is active, in teamColor while it is only selected,
        /// and hidden otherwise (see UpdateSelectionCircle).
        /// </summary>
        [SerializeField] [Header("Main Components")]
        protected UnitCircle selectionCircle;

        /// <summary>
        /// Visible while the unit has not activated this round, is not selected and is a valid
        /// target. It is tinted with the team color at 0.125 alpha.
        /// </summary>
        [SerializeField] protected UnitCircle activationCircle;
        /// <summary>
        /// Used only when the unit belongs to a squad, to mark that its group is active or selected
        /// while this unit itself is not.
        /// </summary>
        [SerializeField] protected UnitCircle squadCircle;


        /// <summary>
        /// Optional marker that OnMouseOverCard toggles while the pointer is over this unit's card;
        /// it is null-checked before use.
        /// </summary>
        [SerializeField] protected GameObject mouseoverSquare;

        #endregion

        #region Protected Fields

        /// <summary>
        /// Setup assigns this once the graphics object is parented under graphicsRoot. It stays
        /// null when no graphics object was given.
        /// </summary>
        protected Transform unitGraphicsTransform;
        /// <summary>
        /// Circle color for the active state; SetupUnitCircles resets it to white at 70% opacity.
        /// </summary>
        protected Color activeColor = Color.white;
        /// <summary>
        /// Allegiance color at 25% opacity, set in SetupUnitCircles and used for the selected
        /// state.
        /// </summary>
        protected Color teamColor = Color.white;

        /// <summary>
        /// Threat value kept within 0..MAX_AGGRO. Each offensive hit taken lowers it by one, and
        /// TriggerHealAggro raises it by two.
        /// </summary>
        protected int currentAggro;
        /// <summary>
        /// Limits TriggerHealAggro to one aggro gain per round; ResetAggroFlags clears it from
        /// ResetTurnProperties.
        /// </summary>
        protected bool triggeredHealAggroThisRound;

        #endregion

        #region Private Fields

        /// <summary>
        /// Null when Setup got no graphics object, so the animation helpers check it before
        /// forwarding.
        /// </summary>
        private UnitAnimationController _unitAnimationController;
        /// <summary>
        /// Backing unit record. Current health lives here rather than on this script, so health
        /// changes write straight into it.
        /// </summary>
        private IUnitData _unitData;
        /// <summary>
        /// Armor left this round. ReplenishStats refills it to MaxArmor, and
        /// ResolveOffensiveAbility spends it as it absorbs damage.
        /// </summary>
        private int _currentArmor;

        // Activation
        private bool _movedThisTurn;
        /// <summary>
        /// Read together with _movedThisTurn by HasActionsLeft; ResetActivation clears both.
        /// </summary>
        private bool _performedActionThisTurn;
        /// <summary>
        /// Guards PickedUp and Dropped so that each changes the animation bool only on a real state
        /// change.
        /// </summary>
        private bool _pickedUp;

        /// <summary>
        /// Difficulty scaling factors. They stay at 1.0 when no AdventureManager instance or
        /// difficulty setting exists.
        /// </summary>
        private float _difficultyHealthMultiplier = 1.0f;
        private float _difficultyArmorMultiplier = 1.0f;
        private float _difficultyMovementMultiplier = 1.0f;

        #endregion

        #region Properties

        public Transform UnitGraphicsTransform
        {
            get { return unitGraphicsTransform; }
        }


        public override string Name
        {
            // Returns "None" before Setup has assigned unit data.
            get { return _unitData != null ? _unitData.Name : "None"; }
        }


        public override string DefaultName
        {
            // Unlike Name, this reads _unitData without a null check, so it requires Setup to have
            // run.
            get { return _unitData.DefaultName; }
        }


        public override string UniqueID
        {
            get
            {
                // Returns an empty string when either the unit data or its base data is missing.
                return _unitData != null && _unitData.BaseUnitData != null
                    ? _unitData.BaseUnitData.Identifier
                    : string.Empty;
            }
        }

        public override UnitRank Rank
        {
            get { return _unitData.Rank; }
        }

        public string UnitTitle
        {
            get { return _unitData.UnitTitle; }
        }

        public Unit.IUnitData BaseUnitData
        {
            get { return _unitData.BaseUnitData; }
        }

        public bool IsNPC
        {
            get
            {
                // Only hero base data carries an IsNpc flag. Any other base data, including null,
                // counts as an NPC.
                return BaseUnitData is CharacterData.Hero.HeroUnitData
                    ? (BaseUnitData as CharacterData.Hero.HeroUnitData).IsNpc
                    : (true);
            }
        }
        // World position

        public Vector3 WorldPos
        {
            get { return transform.position; }
        }

        public Vector3 GraphicsPos
        {
            // Falls back to the world origin when there is no graphics transform, as for a unit
            // set up without a graphics prefab.
            get { return UnitGraphicsTransform ? UnitGraphicsTransform.position : Vector3.zero; }
        }

        // Health
        public int CurrentHealth
        {
            get { return _unitData.CurrentHealth; }
        }

        public int MaxHealth
        {
            // Difficulty-scaled base health plus the status-effect modifier: a base of 10 with a
            // +2 modifier gives 12.
            get { return _baseMaxHealth + Status.HealthModification; }
        }

        public float HealthPercent
        {
            // Both operands are cast to float so that 5 of 10 gives 0.5 rather than integer 0.
            get { return ((float) CurrentHealth) / ((float) MaxHealth); }
        }

        // Armor
        public int CurrentArmor
        {
            get { return _currentArmor; }
        }

        public int MaxArmor
        {
            // Status modifiers can raise or lower this cap; ReplenishStats copies the value into
            // _currentArmor.
            get { return _baseArmor + Status.ArmorModification; }
        }

        // Movement
        public int MovementRange
        {
            get { return _baseMovement + Status.MovementModification; }
        }

        // Block
        public int BlockAmount
        {
            // Block comes only from status effects; there is no base block value.
            get { return Status.BlockModification; }
        }

        // Base values
        int _baseMaxHealth
        {
            get
            {
                // Health total times the difficulty multiplier, rounded and floored at 1. For
                // example, 10 × 1.3 = 13, while 10 × 0.04 = 0.4 rounds to 0 and is raised to 1.
                float result = (float) _unitData.HealthTotal*_difficultyHealthMultiplier;
                result = Mathf.Round(result);
                return Mathf.Max(((int) result), 1);
            }
        }

        int _baseArmor
        {
            get
            {
                // Armor can round down to 0, unlike health and movement, which keep a minimum of
                // 1.
                float result = (float) _unitData.ArmorBase*_difficultyArmorMultiplier;
                result = Mathf.Round(result);
                return Mathf.Max(((int) result), 0);
            }
        }

        int _baseMovement
        {
            get
            {
                // Rounded like health with a minimum of 1, so even a tiny multiplier leaves a
                // movement of 1.
                float result = (float) _unitData.MovementAmount*_difficultyMovementMultiplier;
                result = Mathf.Round(result);
                return Mathf.Max(((int) result), 1);
            }
        }

        // Activation
        public bool MovedThisTurn
        {
            get { return _movedThisTurn; }
        }

        public bool PerformedActionThisTurn
        {
            get { return _performedActionThisTurn; }
        }

        public bool HasActionsLeft
        {
            // Stays true until both a move and an action are used; a unit that moved but has not
            // acted still has actions left.
            get { return (!_movedThisTurn || !_performedActionThisTurn); }
        }

        //  Aggro
        public int CurrentAggro
        {
            get { return currentAggro; }
        }

        // Misc
        public Sprite UnitPortrait
        {
            get { return _unitData.UnitPortrait; }
        }

        #endregion

        #region Events

        public event UnitHasAttacked OnUnitHasAttacked;
        public event UnitReceivedDamageLow OnUnitReceivedDamageLow;
        public event UnitReceivedDamageHigh OnUnitReceivedDamageHigh;
        public event UnitCalledRally OnUnitCalledRally;
        public event UnitWasRallied OnUnitWasRallied;
        public event UnitWasScattered OnUnitWasScattered;
        public event UnitWasSpawned OnUnitWasSpawned;

        #endregion

        /// <summary>
        /// Setting useGUILayout to false makes Unity skip the GUI layout pass for this
        /// MonoBehaviour.
        /// </summary>
        void Awake()
        {
            // This doesn't work at scale.
            // https://docs.unity3d.com/ScriptReference/GUILayout-ctor.html
            useGUILayout = false;
        }


        // Called by UnitController on creation
        public void Setup(UnitData unitData, IPlayer player, GameObject unitGraphicsObj)
        {
            // Everything below reads _unitData, Rank or Status, so these assignments must come
            // first.
            _unitData = unitData;
            this.player = player;

            occupiesSquare = true;
            name = unitData.Name;

            // MaxHealth reads Status modifiers, so the status host must exist before health is set
            // below.
            status = new StatusEffectsHost(this);

            // The multipliers feed MaxHealth, so they must be in place before starting health is
            // chosen.
            UpdateDifficultyStatMultipliers();


            // A hero with a positive SpawnHealth starts at that value, while 0 or less means full
            // health. Every other rank starts at MaxHealth.
            if (Rank == UnitRank.Hero)
            {
                if (((HeroData) unitData).SpawnHealth > 0)
                {
                    unitData.CurrentHealth = ((HeroData) unitData).SpawnHealth;
                }
                else
                {
                    unitData.CurrentHealth = MaxHealth;
                }
            }
            else
            {
                unitData.CurrentHealth = MaxHealth;
            }

            // if currentHealth is greater than the healthTotal
            //		- clamp currentHealth to MaxHealth
            if (unitData.CurrentHealth > MaxHealth)
            {
                unitData.CurrentHealth = MaxHealth;
            }

            // Random starting facing; float Random.Range returns a value within 0..359 inclusive.
            SetUnitFacing(UnityEngine.Random.Range(0f, 359f));

            // Set up grapics
            if (unitGraphicsObj)
            {
                // Parenting under graphicsRoot with zero local offset and rotation makes the model
                // follow SetGraphicsPosition and SetUnitFacing, both of which act on graphicsRoot.
                unitGraphicsObj.transform.parent = graphicsRoot;
                unitGraphicsObj.transform.localPosition = Vector3.zero;
                unitGraphicsObj.transform.localEulerAngles = Vector3.zero;
                unitGraphicsTransform = unitGraphicsObj.transform;

                Animator animator = unitGraphicsObj.GetComponent<Animator>();
                // The animation controller is looked up on this object, not on the graphics
                // object, and is bound here to the model's Animator.
                _unitAnimationController = GetComponent<UnitAnimationController>();
                _unitAnimationController.Setup(animator);

                if (Rank == UnitRank.Hero)
                {
                    // Heroes animate with their equipped weapon type, or with Unarmed when there
                    // is no game hero data or weapon item.
                    WeaponType weaponType = WeaponType.Unarmed;
                    if (((HeroData) unitData).GameHeroData != null && ((HeroData) unitData).GameHeroData.WeaponItemData != null)
                        weaponType = ((HeroData) unitData).GameHeroData.WeaponItemData.Type;

                    // The animator's weapon parameter takes the weapon's animation index so that
                    // clips match the held weapon.
                    animator.SetInteger("Weapon Index", weaponType.AnimationIndex());

                    // show only graphics with weapon
                    HeroWeaponToggleScript[] weaponToggles = GetComponentsInChildren<HeroWeaponToggleScript>();
                    // Deactivates each weapon toggle whose type differs from the equipped one;
                    // toggles that match are left unchanged.
                    for (int i = 0; i < weaponToggles.Length; i++)
                    {
                        if (weaponToggles[i].WeaponType != weaponType)
                            weaponToggles[i].gameObject.SetActive(false);
                    }
                }
                // Enemy Unit
                else
                {
                    // Enemies take their weapon type from a UnitGraphics child, which is searched
                    // including inactive objects, and default to Unarmed.
                    UnitGraphics graphics = GetComponentInChildren<UnitGraphics>(true);
                    WeaponType weaponType = graphics ? graphics.WeaponType : WeaponType.Unarmed;
                    animator.SetInteger("Weapon Index", weaponType.AnimationIndex());
                }
            }
            else
            {
                Debug.LogWarning(String.Format("Warning! {0} has no graphics prefab assigned to it!", Name));
            }

            UpdateShowDiceAssignmentFlag();
            SetupUnitCircles();

            // Armor fills to MaxArmor only now, once the multipliers and the status host exist.
            // OnStatChange then announces the initial stats.
            ReplenishStats();

            OnStatChange();
        }

        void Start()
        {
            // Unity calls Start on the unit's first frame. When Setup runs right after
            // instantiation, these UI requests therefore see initialized data.
            FloatingUIController.RequestUnitUI(this);
            UnitUI.UICardController.RequestUnitCard(this);
        }


        private void UpdateDifficultyStatMultipliers()
        {
            // Without an adventure manager or a difficulty setting, the multipliers keep their 1.0
            // defaults.
            if (ReusableScripts.MonoBehaviours.SingletonMonoBehaviour<Adventures.AdventureManager>.InstanceIsNull ||
                ReusableScripts.MonoBehaviours.SingletonMonoBehaviour<Adventures.AdventureManager>.Instance.DifficultySetting == null)
                return;

            _difficultyHealthMultiplier = GetHealthMultiplier(ReusableScripts.MonoBehaviours.SingletonMonoBehaviour<Adventures.AdventureManager>.Instance.DifficultySetting);
            _difficultyArmorMultiplier = GetArmorMultiplier(ReusableScripts.MonoBehaviours.SingletonMonoBehaviour<Adventures.AdventureManager>.Instance.DifficultySetting);
            _difficultyMovementMultiplier = GetMovementMultiplier(ReusableScripts.MonoBehaviours.SingletonMonoBehaviour<Adventures.AdventureManager>.Instance.DifficultySetting);
        }


        /// <summary>
        /// Heroes use the player modifier, and Minion through Boss use the enemy modifier.
        /// Insignificant and any unlisted rank stay at 1.0.
        /// </summary>
        private float GetHealthMultiplier(DifficultySetting.Difficulty difficulty)
        {
            switch (Rank)
            {
                case UnitRank.Hero:
                    return difficulty.PlayerHealthStatModifier;
                case UnitRank.Minion:
                    return difficulty.EnemyHealthStatModifier;
                case UnitRank.Elite:
                    return difficulty.EnemyHealthStatModifier;
                case UnitRank.Miniboss:
                    return difficulty.EnemyHealthStatModifier;
                case UnitRank.Boss:
                    return difficulty.EnemyHealthStatModifier;
                default:
                    return 1.0f;
            }
        }


        /// <summary>
        /// Only Elite, Miniboss and Boss get the enemy armor modifier. Minion and Insignificant
        /// units keep 1.0, like any unlisted rank.
        /// </summary>
        private float GetArmorMultiplier(DifficultySetting.Difficulty difficulty)
        {
            switch (Rank)
            {
                case UnitRank.Hero:
                    return difficulty.PlayerArmorStatModifier;
                case UnitRank.Elite:
                    return difficulty.EnemyArmorStatModifier;
                case UnitRank.Miniboss:
                    return difficulty.EnemyArmorStatModifier;
                case UnitRank.Boss:
                    return difficulty.EnemyArmorStatModifier;
                default:
                    return 1.0f;
            }
        }


        /// <summary>
        /// All ranks from Insignificant to Boss take the enemy movement modifier; heroes take the
        /// player one.
        /// </summary>
        private float GetMovementMultiplier(DifficultySetting.Difficulty difficulty)
        {
            switch (Rank)
            {
                case UnitRank.Hero:
                    return difficulty.PlayerMovementStatModifier;
                case UnitRank.Insignificant:
                    return difficulty.EnemyMovementStatModifier;
                case UnitRank.Minion:
                    return difficulty.EnemyMovementStatModifier;
                case UnitRank.Elite:
                    return difficulty.EnemyMovementStatModifier;
                case UnitRank.Miniboss:
                    return difficulty.EnemyMovementStatModifier;
                case UnitRank.Boss:
                    return difficulty.EnemyMovementStatModifier;
                default:
                    return 1.0f;
            }
        }


        /// <summary>
        /// Refreshes the stored spawn health before returning the hero's game data. This relies on
        /// _unitData being HeroData, since the as-cast yields null for other data.
        /// </summary>
        public GameHeroData PackageGameHeroData()
        {
            UpdateGameHeroData();
            var heroData = _unitData as HeroData;
            return heroData.GameHeroData;
        }


        public void UpdateGameHeroData()
        {
            var heroData = _unitData as HeroData;

            // Negative health is stored as 0: a hero at -3 saves a spawn health of 0, which Setup
            // treats as starting at full health.
            int spawnHealthStat = (CurrentHealth >= 0) ? CurrentHealth : 0;
            heroData.GameHeroData.SetSpawnHealthAmount(spawnHealthStat);
        }


        #region Setters / Movement

        public void SetPosition(Vector3 pos)
        {
            transform.position = pos;
        }


        public void SetGraphicsPosition(Vector3 pos, float time)
        {
            // A time of zero or less snaps graphicsRoot into place; otherwise pos and time are
            // handed to the Position extension.
            if (time <= 0)
            {
                graphicsRoot.position = pos;
            }
            else
            {
                graphicsRoot.Position(pos, time);
            }
        }


        public void ResetGraphicsPosition(float time = 0)
        {
            // Returns the graphics to the unit's own origin; the default time of 0 is passed
            // straight to LocalPosition.
            graphicsRoot.LocalPosition(Vector3.zero, time);
        }


        public override void SetSquare(ISquareScript squareScript)
        {
            // The square is stored before UnitEnteredSquare is raised, so listeners see the new
            // square.
            currentSquare = squareScript;
            CombatEvents.UnitEnteredSquare(this);
        }


        public override void SetToActive()
        {
            // The early return stops repeated calls from raising the set-active notifications
            // again.
            if (active)
                return;

            active = true;
            UpdateUnitCircles();
            UpdateUnitGroupHighlight();
            InvokeOnSetActive();
            // The Selected animation bool follows the active state, not the selected flag.
            SetAnimationBool(CharacterAnimationType.Selected, true);

            // ActivationController may be absent; the unit's own state is updated regardless.
            if (ActivationController.Instance != null)
                ActivationController.Instance.CombatObjectSetActive(this);
        }


        public override void SetToInactive()
        {
            if (active == false)
                return;

            active = false;
            UpdateUnitCircles();
            UpdateUnitGroupHighlight();
            // InvokeOnSetActive fires on deactivation as well, so listeners read Active to tell
            // the two cases apart.
            InvokeOnSetActive();
            SetAnimationBool(CharacterAnimationType.Selected, false);

            if (ActivationController.Instance != null)
                ActivationController.Instance.CombatObjectSetInactive(this);
        }


        public override void Select()
        {
            // This guard prevents duplicate OnSelected notifications.
            if (selected)
                return;

            selected = true;
            UpdateUnitCircles();
            InvokeOnSelected();
        }


        public override void Unselect()
        {
            if (!selected)
                return;

            selected = false;
            UpdateUnitCircles();
            InvokeOnSelected();
            // Dropping selection also clears hover, though SetMouseOver does nothing if the unit
            // is not a valid target.
            SetMouseOver(false);
        }
        #endregion

        #region Circles

        private void SetupUnitCircles()
        {
            // The active color is white at 70% opacity, and the team color is the allegiance color
            // at 25%.
            activeColor = Color.white;
            activeColor.a = 0.70f;

            teamColor = SpecialColors.GetAllegianceColor(Allegiance);
            teamColor.a = 0.25f;

            SetActivationCircleColor(teamColor);
            UpdateActivationCircleState();

            // Each stat change then refreshes the selection and squad circles.
            OnStatsChanged += UpdateUnitCircles;
        }


        private void UpdateUnitCircles()
        {
            UpdateSelectionCircle();
            UpdateSquadCircle();
        }


        private void UpdateSelectionCircle()
        {
            // Active wins over selected, so an active unit shows the active color even while
            // selected.
            if (Active)
            {
                selectionCircle.ShowCircle(activeColor, true);
            }
            else if (Selected)
            {
                selectionCircle.ShowCircle(teamColor);
            }
            else
            {
                selectionCircle.HideCircle();
            }
        }


        private void UpdateSquadCircle()
        {
            // No squad, or a group of another type, means no squad circle at all.
            if (UnitGroup == null || UnitGroup.Type != UnitGroupType.Squad)
            {
                squadCircle.HideCircle();
            }
            else if (UnitGroup.GroupIsActive && !Active)
            {
                // Shown when this unit's squad is active but this unit itself is not.
                squadCircle.ShowCircle(activeColor, true);
            }
            else if (UnitGroup.GroupIsSelected && !Selected)
            {
                squadCircle.ShowCircle(teamColor, true);
            }
            else
            {
                squadCircle.HideCircle();
            }
        }


        private void SetActivationCircleColor(Color color)
        {
            // Color is a struct, so forcing alpha to 0.125 here leaves the caller's teamColor at
            // 0.25.
            color.a = 0.125f;
            activationCircle.ShowCircle(color, true);
        }


        public void UpdateActivationCircleState()
        {
            // Enables the circle only for units that are still due to activate this round, are not
            // selected and can be targeted. ActivationComplete and ResetActivation both call this.
            activationCircle.gameObject.SetActive(!hasActivatedThisRound && !selected && IsValidTarget);
        }


        public void HideActivationCircle()
        {
            // Disables the circle object; UpdateActivationCircleState can enable it again.
            activationCircle.gameObject.SetActive(false);
        }


        /// <summary>
        /// Hides all three circles without deactivating their game objects.
        /// </summary>
        protected override void ClearAllUnitCircles()
        {
            selectionCircle.HideCircle();
            activationCircle.HideCircle();
            squadCircle.HideCircle();
        }
        #endregion

        #region Mouseover

        public override void SetMouseOver(bool mouseOver)
        {
            // An invalid target ignores hover entirely and keeps its previous mouseOver value.
            if (IsValidTarget == false)
                return;

            this.mouseOver = mouseOver;
            // The group highlight updates even for a selected unit, but OnMouseOver is raised only
            // when the unit is unselected.
            UpdateUnitGroupHighlight();

            if (selected)
                return;

            InvokeOnMouseOver();
        }


        public void OnMouseOverCard(bool mouseOverCard)
        {
            // The square marker follows card hover even when SetMouseOver ignores it for an
            // invalid target.
            if (mouseoverSquare)
                mouseoverSquare.SetActive(mouseOverCard);

            SetMouseOver(mouseOverCard);
        }


        protected void UpdateUnitGroupHighlight()
        {
            // currentUnitGroup is null when the unit belongs to no group.
            if (currentUnitGroup != null)
                currentUnitGroup.UpdateGroupState();
        }
        #endregion

        #region Rallying

        public void CallRally()
        {
            // Rallying reuses the attack animation and notifies combat listeners before this
            // unit's own OnUnitCalledRally subscribers.
            PlayAttackAnimation();
            FloatingTextController.CreateGenericText("Rally!", this);
            CombatEvents.UnitCalledRally(this);

            if (OnUnitCalledRally != null)
                OnUnitCalledRally.Invoke();
        }


        public void WasRallied()
        {
            // Shows the same text as the caller but raises no combat event.
            FloatingTextController.CreateGenericText("Rally!", this);

            if (OnUnitWasRallied != null)
                OnUnitWasRallied.Invoke();
        }


        public void WasScattered()
        {
            if (OnUnitWasScattered != null)
                OnUnitWasScattered.Invoke();
        }


        public void SetScatterState(bool scattering)
        {
            // Only Insignificant units can scatter; other ranks ignore the call.
            if (Rank != UnitRank.Insignificant)
                return;

            this.scattering = scattering;
            // Stat listeners are notified before the scatter effect is shown or removed.
            OnStatChange();

            UpdateScatterState();
        }


        protected void UpdateScatterState()
        {
            if (Rank != UnitRank.Insignificant)
                return;

            if (Scattering)
            {
                // showingScatterEffect stops repeated calls from stacking the Scatter status, text
                // and VFX.
                if (showingScatterEffect)
                    return;

                showingScatterEffect = true;
                FloatingTextController.CreateGenericText("Scatter!", this);

                Status.ApplyStatusEffect(StatusEffectFactory.CreateStatusEffect(this, StatusEffectID.Scatter, 1, 1));

                // The VFX is created once and parented under graphicsRoot so it moves with the
                // model. Unity's object bool check treats a destroyed particle as missing.
                if (scatterParticle == false)
                {
                    scatterParticle = VFXController.GetScatterVFX();
                    scatterParticle.transform.parent = graphicsRoot;
                    scatterParticle.transform.localScale = Vector3.one;
                    scatterParticle.transform.localPosition = new Vector3(0f, 2.4f, 0f);
                }

                WasScattered();
            }

            else
            {
                // The status is removed and the VFX destroyed only if the effect was showing.
                if (!showingScatterEffect)
                    return;

                showingScatterEffect = false;
                Status.RemoveStatusEffect(StatusEffectID.Scatter);

                if (scatterParticle != null)
                    Destroy(scatterParticle);
            }
        }
        #endregion

        #region Animations

        public void SetUnitFacing(float angle)
        {
            // Rotates graphicsRoot about the vertical axis only, leaving the unit's own transform
            // untouched.
            Vector3 rot = new Vector3(0f, angle, 0f);
            graphicsRoot.localEulerAngles = rot;
        }


        public void LookAt(GridPoint targetPoint)
        {
            // GridZoneController computes the facing from the unit's current grid point toward the
            // target point.
            GridZoneController.UpdateUnitFacing(this, GridPoint, targetPoint);
        }


        public void PlayAnimation(CharacterAnimationType characterAnimation)
        {
            if (characterAnimation == CharacterAnimationType.None)
                return;

            SetAnimationTrigger(characterAnimation);
        }


        public void PlayAbilityAnimation(IAbilityComponent abilityComponent)
        {
            // OnUnitHasAttacked is raised only when the component has a real animation, so ability
            // steps without one do not count as attacks.
            SetAnimationTrigger(abilityComponent.AnimationType);
            if (abilityComponent != null && abilityComponent.AnimationType != CharacterAnimationType.None)
                UnitHasAttacked();
        }


        public void PickedUp(bool playSound)
        {
            if (_pickedUp)
                return;

            _pickedUp = true;
            SetAnimationBool(CharacterAnimationType.PickedUp, true);

            // The pickup sound is chosen by the unit's allegiance.
            if (playSound)
                AudioController.Instance.PickedUpUnit(Allegiance);
        }


        public void Dropped(bool playSound)
        {
            if (_pickedUp == false)
                return;

            _pickedUp = false;
            SetAnimationBool(CharacterAnimationType.PickedUp, false);
        }


        public void PlayDanceAnimation(int danceNum)
        {
            SetAnimationTrigger(CharacterAnimationType.Dance);
        }


        public void PlayAttackAnimation()
        {
            SetAnimationTrigger(CharacterAnimationType.Attack);
        }


        private void SetAnimationTrigger(CharacterAnimationType animationType)
        {
            // Units set up without graphics have no animation controller, so triggers and bools
            // are skipped for them.
            if (!_unitAnimationController)
                return;

            _unitAnimationController.SetAnimTrigger(animationType);
        }


        private void SetAnimationBool(CharacterAnimationType animationType, bool value)
        {
            if (!_unitAnimationController)
                return;

            _unitAnimationController.SetAnimBool(animationType, value);
        }
        #endregion

        #region Dice

        public override void AssignActionDice(ActionDiceFace newActionDice)
        {
            // OnAssign passives are filtered by IsCastable against AssignedDice, so the face must
            // be stored before they run.
            assignedDice = newActionDice;

            new ActionDiceEffects().ApplyEffects(this, newActionDice);
            TriggerPassiveAbilities(AbilityTriggerType.OnAssign);

            OnStatChange();

            if (ShowAssignedDice)
            {
                ThoughtBubbles.ThoughtBubbleController.CreateThought(newActionDice, gameObject);
            }

            CombatEvents.UnitWasAssignedActionDice(this, AssignedDice);
        }


        protected override void ClearAssignedActionDice()
        {
            // Called from ResetTurnProperties, so every unit starts the next round without a dice
            // face.
            assignedDice = ActionDiceFace.None;
            OnStatChange();
        }

        #endregion

        #region Activation

        public override IActionDiceData GetDiceData()
        {
            return _unitData.GetDiceData();
        }


        public void CommittedToActivation()
        {
            // Marks the unit as mid-activation until ActivationComplete or ResetActivation clears
            // the flag.
            activationInProgress = true;
        }


        public override void ActivationComplete()
        {
            Debug.Log(String.Format("{0} - Activation complete!", Name));
            activationInProgress = false;
            // Flags the unit as done for the round and drops selection and hover without raising
            // events. The activation circle then hides through UpdateActivationCircleState.
            hasActivatedThisRound = true;

            selected = false;
            mouseOver = false;

            UpdateActivationCircleState();
            CombatEvents.UnitActivationHasEnded(this);
        }


        private void ResetActivation()
        {
            // Clears the per-turn move and action flags along with the round activation flag, so
            // the unit can activate again.
            _movedThisTurn = false;
            _performedActionThisTurn = false;
            hasActivatedThisRound = false;
            activationInProgress = false;

            UpdateActivationCircleState();
        }


        public void CompletedMoveActivation()
        {
            // CompletedMoveActivation and CompletedActionActivation only set flags;
            // CompletedMoveAction and CompletedAbilityAction run the status triggers instead.
            _movedThisTurn = true;
        }


        public void CompletedActionActivation()
        {
            _performedActionThisTurn = true;
        }


        public void CompletedMoveAction(int distance)
        {
            // Don't trigger effects for 'no movement' doger
            if (distance <= 0)
                return;

            // A move with distance 3 triggers move-completed effects with 3.
            Status.TriggerMoveCompletedEffects(distance);
        }


        public void CompletedAbilityAction()
        {
            Status.TriggerActionCompletedEffects();
        }


        public override void ResetTurnProperties()
        {
            // Order matters: round-end status effects expire before ReplenishStats, so any armor
            // modifier they carried is already gone from the new MaxArmor.
            ResetActivation();
            Unselect();
            SetToInactive();
            ClearAssignedActionDice();

            Status.RemoveOnRoundEndEffects();

            ReplenishStats();

            ResetAggroFlags();

            OnStatChange();
        }


        private void ReplenishStats()
        {
            // Armor refills to the full cap and discards what was left: MaxArmor 3 with 1
            // remaining becomes 3.
            _currentArmor = MaxArmor;
        }

        #endregion

        #region Attacking / Healing / Taking Damage

        protected void UnitHasReceivedDamage(int damageDealt)
        {
            // If they actually received damage play the special animation
            if (damageDealt > 0)
            {
                SetAnimationTrigger(CharacterAnimationType.Hit);

                // Uses health after the damage was applied. 6 of 10 is 0.6 and raises the low
                // event, while 5 of 10 raises the high one.
                if (HealthPercent > 0.5f && OnUnitReceivedDamageLow != null)
                    OnUnitReceivedDamageLow();
                else if (HealthPercent <= 0.5f && OnUnitReceivedDamageHigh != null)
                    OnUnitReceivedDamageHigh();
            }
            else
            {
                // Otherwise play the block animation
                SetAnimationTrigger(CharacterAnimationType.Block);
            }
        }


        public void UnitHasAttacked()
        {
            if (OnUnitHasAttacked != null)
                OnUnitHasAttacked();
        }


        public override void Death()
        {
            // dead is set before the on-death abilities queue, then listeners run, the unit is
            // unregistered, and the death animation plays.
            dead = true;
            TriggerOnDeathAbilities();
            InvokeOnDeathEvent();
            PrepareUnitForRemoval();
            SetAnimationTrigger(CharacterAnimationType.IsDead);

            // Effects
            VFXController.PlayEffectsAt(VFXType.Soul, currentSquare.WorldPos + new Vector3(0f, 0.5f, 0f));
            gameObject.layer = 3;

            // Delete gameObject
            StartCoroutine(PullUnitUndergroundAndDestroy());
        }


        public override void RemoveUnit()
        {
            // Unlike Death, removal runs no on-death abilities and destroys the object at once
            // instead of after a delay.
            wasRemoved = true;

            InvokeOnRemovedEvent();
            CombatEvents.CombatObjectWasRemovedFromGame(this);

            PrepareUnitForRemoval();
            Destroy(gameObject);
        }


        protected override void PrepareUnitForRemoval()
        {
            // AI units also leave the AI controller's lists. Every unit leaves UnitController's
            // list and has scatter cleared, which for Insignificant units drops the Scatter status
            // and VFX.
            base.PrepareUnitForRemoval();

            // Update AIController to remove this unit from it's lists of units
            if (Player.Type == PlayerType.AI)
                AIController.Instance.UnitHasDied(this);

            UnitController.Instance.RemoveUnitFromList(this);
            SetScatterState(false);
        }


        private IEnumerator PullUnitUndergroundAndDestroy()
        {
            // Waits 3.5 s, hands LocalPosition a point 0.5 lower over 2 s, then waits those 2 s
            // before destroying the object, about 5.5 s in total.
            yield return new WaitForSeconds(3.5f);

            transform.LocalPosition(transform.position - new Vector3(0f, 0.5f, 0f), 2f);

            yield return new WaitForSeconds(2f);

            Destroy(gameObject);
        }


        public IAbility StandardAttack
        {
            get { return _unitData.StandardAttack; }
        }


        public List<IAbility> GetAbilities(AbilityTriggerType triggerType)
        {
            return _unitData.GetAbilities(triggerType);
        }


        public List<IAbility> GetActiveAbilities(AbilityTriggerType triggerType)
        {
            // Keeps only the abilities that are castable with the currently assigned dice face.
            return _unitData
                .GetAbilities(triggerType)
                .Where(ability => ability.IsCastable(AssignedDice))
                .ToList();
        }


        public List<IAbility> GetAllAbilities()
        {
            return _unitData.GetAllAbilities();
        }


        public void TriggerPassiveAbilities(AbilityTriggerType triggerType)
        {
            // Each component of each castable ability is queued on CombatController with a damage
            // zone around the unit's current square, so nothing resolves here.
            var passiveAbilities = GetActiveAbilities(triggerType);

            if (passiveAbilities.Count == 0)
                return;

            foreach (var ability in passiveAbilities)
            {
                for (int i = 0; i < ability.Length; i++)
                {
                    var component = ability.Get(i);

                    var damageZonePoints = GridZoneController.GetDamageZoneGridPoints(currentSquare.GridPoint, component);
                    CombatController.AddPassiveAbilityAction(this, component, CurrentSquare, damageZonePoints);
                }
            }
        }


        private void TriggerOnDeathAbilities()
        {
            // Called from Death after dead is set, so the OnDeath passives are queued while the
            // unit still holds its square.
            var onDeathAbilities = GetActiveAbilities(AbilityTriggerType.OnDeath);

            if (onDeathAbilities.Count == 0)
                return;

            foreach (var ability in onDeathAbilities)
            {
                for (int i = 0; i < ability.Length; i++)
                {
                    var damageZonePoints = GridZoneController.GetDamageZoneGridPoints(currentSquare.GridPoint, ability.Get(i));
                    CombatController.AddPassiveAbilityAction(this, ability.Get(i), CurrentSquare, damageZonePoints);
                }
            }
        }


        public int AbilitiesThatMatchCastingRequirementCount(ActionDiceFace castingRequirement)
        {
            var allAbilities = GetAllAbilities();
            // Counts every ability, castable or not, whose casting requirement equals the given
            // face.
            allAbilities = allAbilities.Where(item => item.CastingRequirement == castingRequirement).ToList();
            return allAbilities.Count;
        }


        public override void ResolveCombatAbilityAction(ICombatObject source, CombatActionData combatActionData, AbilityAction abilityAction)
        {
            // A null source skips the allegiance check, so actions without a source always land.
            if (source != null && ThisIsAValidTarget(source.Allegiance, combatActionData) == false)
                return;

            Focus();

            // If it's an offensive attack
            if (combatActionData.TriggersDefenses)
            {
                // OnHit passives are queued after the damage and status effects are applied.
                ResolveOffensiveAbility(combatActionData, abilityAction);
                TriggerPassiveAbilities(AbilityTriggerType.OnHit);
            }
            else
                ResolveSupportiveAbility(source, combatActionData);
        }


        private void ResolveOffensiveAbility(CombatActionData combatActionData, AbilityAction abilityAction)
        {
            // Damage passes block first, then armor. Power 7 against block 2 leaves 5, and 3 armor
            // absorbs 3 of that, leaving 2 health damage and 0 armor.
            int damageDealt = combatActionData.Power;

            //  ARMOR 
            int blockAmountCalculated = 0;
            int armorAmountCalculated = 0;

            // Block is not used up; it reduces every hit until status effects change it.
            if (BlockAmount > 0 && !combatActionData.IgnoreBlock)
            {
                var blocked = BlockAmount;
                var originalDamage = damageDealt;

                damageDealt -= blocked;
                if (damageDealt < 0)
                    damageDealt = 0;

                // The reported block is capped by the hit: Power 1 against block 4 reports 1
                // blocked, not 4.
                var _blockAmount = originalDamage - damageDealt;

                blockAmountCalculated = _blockAmount;

                Debug.Log(String.Format("\tCombat Log: {0} blocks for {1} (remaining damage {2})", name, _blockAmount, damageDealt));
            }

            // Armor is spent as it absorbs, so 4 armor against 3 damage leaves 1 armor for later
            // hits this round.
            if (_currentArmor > 0 && !combatActionData.IgnoreArmor)
            {
                var armor = _currentArmor;
                if (combatActionData.IgnoreArmor)
                    armor = 0;

                var originalDamage = damageDealt;

                damageDealt -= armor;
                if (damageDealt < 0)
                    damageDealt = 0;

                var _armorAmount = originalDamage - damageDealt;
                    // How much the armor 'ate' not taking away from the original armor total

                // Subtract the absorbed damage from the current armor amount
                _currentArmor = _currentArmor - _armorAmount;

                if (_currentArmor < 0)
                    _currentArmor = 0;

                armorAmountCalculated = _armorAmount;

                Debug.Log(String.Format("\tCombat Log: {0}'s armor absorbes {1} (remaining damage {2})", name, _armorAmount, damageDealt));
            }

            Debug.Log(String.Format("\tCombat Log: {0} has suffered {1} damage.", Name, damageDealt));

            // Status effects are applied before health changes, even when the damage is fully
            // absorbed.
            for (int i = 0; i < combatActionData.AppliedStatusEffects.Count; i++)
            {
                Status.ApplyStatusEffect(combatActionData.AppliedStatusEffects[i]);
            }

            // AdjustCurrentHealth sets dead once health reaches 0, and the kill check below relies
            // on that.
            AdjustCurrentHealth(-damageDealt);
            UnitHasReceivedDamage(damageDealt);

            // Tell unit that they were damaged
            CombatEvents.UnitWasDamaged(combatActionData.Source, damageDealt, armorAmountCalculated, blockAmountCalculated, this);

            if (dead)
                CombatEvents.CombatObjectWasKilled(combatActionData.Source, this);

            abilityAction.AddToDamageTotals(blockAmountCalculated, armorAmountCalculated, damageDealt);
            // Each offensive hit taken lowers aggro by one, never below zero.
            AdjustAggro(-1);
        }


        private void ResolveSupportiveAbility(ICombatObject source, CombatActionData combatActionData)
        {
            // Power counts entirely as healing, with no defenses. AdjustCurrentHealth caps the
            // result at MaxHealth, while the log and UnitWasHealed report the full Power.
            var healAmount = combatActionData.Power;

            if (source != null)
                Debug.Log(String.Format("\tCombat Log: {0} attempts heal {1} for {2}", source.Name, Name, healAmount));

            for (int i = 0; i < combatActionData.AppliedStatusEffects.Count; i++)
            {
                status.ApplyStatusEffect(combatActionData.AppliedStatusEffects[i]);
            }

            AdjustCurrentHealth(healAmount);

            Debug.Log(String.Format("\tCombat Log: {0} has been healed for {1}.", Name, healAmount));

            /// Tell unit that they were healed
            CombatEvents.UnitWasHealed(this, healAmount, source);
        }


        public override void ResolveDirectCombatAction(ICombatObject source, DirectActionData directActionData)
        {
            Focus();

            ResolveDirectAction(source, directActionData);
        }


        protected void ResolveDirectAction(ICombatObject source, DirectActionData directActionData)
        {
            // Negative adjustments are damage that skips block and armor, positive ones heal, and
            // zero only applies status effects.
            if (directActionData.HealthAdjustment < 0)
            {
                // An adjustment of -4 becomes 4 damage.
                var damageDealt = directActionData.HealthAdjustment*-1;
                AdjustCurrentHealth(-damageDealt);

                UnitHasReceivedDamage(damageDealt);

                /// Tell unit that they were damaged
                CombatEvents.UnitWasDamaged(this, directActionData.DirectSourceName, damageDealt);

                // Direct actions have no combat-object source, so the kill is reported with a null
                // killer.
                if (dead)
                    CombatEvents.CombatObjectWasKilled(null, this);
            }
            else if (directActionData.HealthAdjustment > 0)
            {
                var healAmount = directActionData.HealthAdjustment;
                AdjustCurrentHealth(healAmount);

                /// Tell unit that they were healed
                CombatEvents.UnitWasHealed(this, healAmount, null);
            }

            if (directActionData.AppliedStatusEffects.Count > 0)
            {
                for (int i = 0; i < directActionData.AppliedStatusEffects.Count; i++)
                {
                    Status.ApplyStatusEffect(directActionData.AppliedStatusEffects[i]);
                }
            }
        }


        public override CombatActionData GenerateAttackData(IAbilityComponent abilityComponent)
        {
            // Starts from CombatActionData.Empty and fills every field from the ability component.
            var combatActionData = CombatActionData.Empty;

            combatActionData.Name = abilityComponent.AbilityName;
            combatActionData.Source = this;

            // Attack Bonus only takes effect on actively cast abilities
            combatActionData.Power = abilityComponent.ParentAbility != null && abilityComponent.ParentAbility.TriggerType == AbilityTriggerType.OnCast
                ? abilityComponent.Power + Status.PowerModification
                : abilityComponent.Power;
            combatActionData.AbilityType = abilityComponent.Type;
            combatActionData.TriggersDefenses = abilityComponent.TriggersDefenses;

            // Clamped after the power bonus, so Power 3 with a -5 modifier becomes 0 rather than
            // negative.
            if (combatActionData.Power < 0)
                combatActionData.Power = 0;

            combatActionData.ValidTargets = abilityComponent.ValidTargets;

            // These flags carry through to ResolveOffensiveAbility, where they bypass block and
            // armor.
            combatActionData.IgnoreArmor = abilityComponent.Has(SpecialProperties.IgnoreArmor);
            combatActionData.IgnoreBlock = abilityComponent.Has(SpecialProperties.IgnoreBlock);

            // Status effects are built with this unit as the caster and later applied by the
            // target.
            combatActionData.AppliedStatusEffects.AddRange(abilityComponent.GetTargetStatusEffects(this));

            return combatActionData;
        }


        public override void DirectHealthChange(int amount)
        {
            // Skips defenses and combat events and goes straight to the health cap and death
            // check.
            AdjustCurrentHealth(amount);
        }


        public override void DirectArmorChange(int amount)
        {
            // AdjustCurrentArmor clamps the result to 0..MaxArmor.
            AdjustCurrentArmor(amount);
        }


        protected override void AdjustCurrentHealth(int delta)
        {
            // Health is written before capping, so a heal of 5 at 9/12 ends at 12. There is no
            // lower clamp, so damage can leave it negative.
            _unitData.CurrentHealth += delta;

            if (_unitData.CurrentHealth > MaxHealth)
                _unitData.CurrentHealth = MaxHealth;

            // At 0 or below, the unit is marked dead and a death action is queued with
            // CombatController.
            if (_unitData.CurrentHealth <= 0)
            {
                Debug.Log(String.Format("{0} has died.", Name));
                dead = true;
                CombatController.AddDeathAction(this);
            }

            // Heroes mirror their health into their game data after every change.
            if (Rank == UnitRank.Hero)
                UpdateGameHeroData();

            OnStatChange();
        }


        protected void AdjustCurrentArmor(int delta)
        {
            _currentArmor += delta;
            // Clamped both ways: 2 armor with a delta of -5 ends at 0, and +5 with MaxArmor 4 ends
            // at 4.
            _currentArmor = Mathf.Clamp(_currentArmor, 0, MaxArmor);
            Debug.Log(String.Format("Adjust current armor: delta {0} current {1} max {2}", delta, _currentArmor, MaxArmor));

            OnStatChange();
        }


        public void AdjustAggro(int aggroAmount)
        {
            currentAggro += aggroAmount;
            currentAggro = Mathf.Clamp(currentAggro, 0, MAX_AGGRO);

            // Only gains raise UnitGainedAggro; losses just notify stat listeners.
            if (aggroAmount > 0)
                CombatEvents.UnitGainedAggro(this, currentAggro);

            OnStatChange();
        }


        public void TriggerHealAggro()
        {
            if (triggeredHealAggroThisRound)
                return;

            triggeredHealAggroThisRound = true;

            // Healing adds at most 2 aggro per round; a second heal in the same round adds
            // nothing.
            AdjustAggro(2);
        }


        private void ResetAggroFlags()
        {
            triggeredHealAggroThisRound = false;
        }
        #endregion

        #region AI

        public List<CharacterData.AITarget> GetAITargetPrioritiesForGoal(GoalType goalType)
        {
            // Offensive and Defensive goals map to their own lists, and any other goal gets the
            // neutral list.
            if (goalType == GoalType.Offensive)
                return _unitData.OffensiveTargets;

            if (goalType == GoalType.Defensive)
                return _unitData.DefensiveTargets;

            return _unitData.NeutralTargets;
        }


        public List<IAgentAction> GetAIMoveActions()
        {
            return _unitData.MoveActions;
        }


        public List<IAgentAction> GetAIAimedActions()
        {
            return _unitData.AimedActions;
        }
        #endregion

        #region Cleaning Up

        protected override void ClearEvents()
        {
            // The base events are cleared first, then this class's own, so a destroyed unit keeps
            // no subscribers.
            base.ClearEvents();

            OnUnitHasAttacked = null;
            OnUnitReceivedDamageLow = null;
            OnUnitReceivedDamageHigh = null;
            OnUnitCalledRally = null;
            OnUnitWasRallied = null;
            OnUnitWasScattered = null;
            OnUnitWasSpawned = null;
        }


        void OnDestroy()
        {
            // Reached after Destroy from either the death coroutine or RemoveUnit.
            ClearEvents();
        }
        #endregion

        #region Implemented Interface IUnitScript

        /// <summary>
        /// These explicit interface members forward to the class's own members, so IUnitScript
        /// consumers see the same state and events.
        /// </summary>
        Transform IUnitScript.transform
        {
            get { return transform; }
        }

        bool IUnitScript.Selected
        {
            get { return Selected; }
        }

        bool IUnitScript.MouseOver
        {
            get { return MouseOver; }
        }

        event StatsChanged IUnitScript.OnStatsChanged
        {
            add { OnStatsChanged += value; }
            remove { OnStatsChanged -= value; }
        }

        event UnitHasDied IUnitScript.OnUnitDied
        {
            add { OnUnitDied += value; }
            remove { OnUnitDied -= value; }
        }

        event UnitWasRemoved IUnitScript.OnUnitWasRemoved
        {
            add { OnUnitWasRemoved += value; }
            remove { OnUnitWasRemoved -= value; }
        }

        event SetActive IUnitScript.OnSetActive
        {
            add { OnSetActive += value; }
            remove { OnSetActive -= value; }
        }

        event MouseOver IUnitScript.OnMouseOver
        {
            add { OnMouseOver += value; }
            remove { OnMouseOver -= value; }
        }

        event Selected IUnitScript.OnSelected
        {
            add { OnSelected += value; }
            remove { OnSelected -= value; }
        }

        event Focused IUnitScript.WasFocused
        {
            add { WasFocused += value; }
            remove { WasFocused -= value; }
        }

        #endregion
    }
}
