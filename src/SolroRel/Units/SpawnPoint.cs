/*
 * A board object that takes a square, dice and damage like a unit, and also gathers power and
 * spends it on enemies. SpawnPointController calls Setup once per placement, and Setup must run
 * before anything reads the spawner data or the stats. GainPower adds power on each activation,
 * and SpawnUnit spends it through UnitController.SpawnEnemy. Every health change goes through
 * AdjustCurrentHealth, which hands the object to CombatController as a death action once. On
 * removal the spawn point leaves the controller's list, and ResetTurnProperties refills armour,
 * but not health, each round.
 */
using System.Linq;
using CharacterData.Spawner;
using SolroRel.Abilities;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Combat;
using SolroRel.DiceSystem;
using SolroRel.SFX;
using SolroRel.Units.UnitEffects;
using SolroRel.VFX;
using Unit.Registry;
using UnityEngine;

namespace SolroRel.Units
{
    /// <summary>
    /// A spawner on the board: it takes a square, dice and damage like a unit. Its health and armour
    /// are scaled by the difficulty's enemy modifiers.
    /// </summary>
    public class SpawnPoint : CombatObject, ISpawnPoint
    {
        /// <summary>
        /// Tinted with the team colour in Setup, and shown only while the spawn point can still
        /// activate this round.
        /// </summary>
        [SerializeField] protected UnitCircle activationCircle;

        private ISpawnerSummaryData _summaryData;
        private ISpawnerUnitData _spawnerData;
        /// <summary>
        /// Health changes only through AdjustCurrentHealth. Armour is used up by hits and refilled
        /// in ResetTurnProperties. Power grows in GainPower and is spent in SpawnUnit.
        /// </summary>
        private int _currentHealth;
        private int _currentArmor;
        private int _currentPower;
        /// <summary>
        /// Both stay 1.0 unless Setup finds an adventure with a difficulty setting.
        /// </summary>
        private float _difficultyHealthMultiplier = 1.0f;
        private float _difficultyArmorMultiplier = 1.0f;

        public event SpawnerGainedPower OnSpawnerGainedPower;
        public event SpawnerReceivedDamage OnSpawnerReceivedDamage;

        #region Properties

        public override string Name
        {
            // Falls back to "None" before Setup has run, unlike DefaultName, which reads the
            // summary directly.
            get { return _summaryData != null ? _summaryData.Name : "None"; }
        }

        public override string DefaultName
        {
            get { return _summaryData.Name; }
        }

        public override string UniqueID
        {
            get { return _spawnerData.Identifier; }
        }

        public override UnitRank Rank
        {
            get { return UnitRank.Minion; }
        }

        public Sprite SpawnerPortrait
        {
            get { return _spawnerData.Portraits.Neutral; }
        }

        public int CurrentHealth
        {
            get { return _currentHealth; }
        }

        public int MaxHealth
        {
            // The scaled base has a floor of 1 before the status modification is added. For
            // example, health 1 at multiplier 0.4 rounds to 0 and is raised to 1.
            get { return Mathf.Max(Mathf.RoundToInt(_spawnerData.Health*_difficultyHealthMultiplier), 1) + Status.HealthModification; }
        }

        public int MaxArmor
        {
            // The floor here is 0. For example, armour 1 at multiplier 0.4 gives 0 base armour.
            get { return Mathf.Max(Mathf.RoundToInt(_spawnerData.Armor*_difficultyArmorMultiplier), 0) + Status.ArmorModification; }
        }

        #endregion

        // Called by SpawnPointController on creation
        public void Setup(ISpawnerSummaryData summaryData, ISpawnerUnitData spawnerData, IPlayer player, GameObject graphicsObj)
        {
            _summaryData = summaryData;
            _spawnerData = spawnerData;
            this.player = player;

            occupiesSquare = true;
            name = summaryData.Name;
            // Comes before the MaxHealth and MaxArmor reads below, since both add modifications
            // from Status.
            status = new StatusEffectsHost(this);

            // The multipliers must be set before current health and armour are taken from
            // MaxHealth and MaxArmor, so that they start at the scaled values.
            if (!Adventures.AdventureManager.InstanceIsNull && Adventures.AdventureManager.Instance.DifficultySetting != null)
            {
                _difficultyHealthMultiplier = Adventures.AdventureManager.Instance.DifficultySetting.EnemyHealthStatModifier;
                _difficultyArmorMultiplier = Adventures.AdventureManager.Instance.DifficultySetting.EnemyArmorStatModifier;
            }

            _currentHealth = MaxHealth;
            _currentArmor = MaxArmor;
            // Power is not scaled by difficulty; it starts at the spawner's own starting value.
            _currentPower = spawnerData.StartingPower;

            // A spawner without a graphics prefab arrives here as null and keeps only the prefab's
            // own visuals.
            if (graphicsObj)
            {
                graphicsObj.transform.SetParent(graphicsRoot, false);
                graphicsObj.transform.localPosition = Vector3.zero;
            }

            Color teamColor = SpecialColors.GetAllegianceColor(Allegiance);
            // Alpha 0.125 leaves the team colour at an eighth of full opacity.
            teamColor.a = 0.125f;
            activationCircle.ShowCircle(teamColor, true);

            // These run last so that the circle and the displayed stats reflect the state just set
            // up.
            UpdateShowDiceAssignmentFlag();
            UpdateActivationCircleState();
            OnStatChange();
        }

        #region Circles

        public void UpdateActivationCircleState()
        {
            // The circle is shown only while the spawn point has not activated this round and is
            // still a valid target.
            activationCircle.gameObject.SetActive(!hasActivatedThisRound && IsValidTarget);
        }

        public void HideActivationCircle()
        {
            activationCircle.gameObject.SetActive(false);
        }

        protected override void ClearAllUnitCircles()
        {
            activationCircle.HideCircle();
        }

        #endregion

        #region Activation

        public override IActionDiceData GetDiceData()
        {
            return new ActionDiceData(_spawnerData.DieFaces);
        }

        public override void ActivationComplete()
        {
            base.ActivationComplete();
            // The circle is refreshed after the base completion, so it reflects whatever
            // activation state the base leaves.
            UpdateActivationCircleState();
        }

        public override void ResetTurnProperties()
        {
            // Resets activation, selection and dice for the new round. Armour is refilled to the
            // current MaxArmor, but health is left as it is.
            hasActivatedThisRound = false;
            activationInProgress = false;
            Unselect();
            SetToInactive();
            ClearAssignedActionDice();

            Status.RemoveOnRoundEndEffects();
            _currentArmor = MaxArmor;

            UpdateActivationCircleState();
            OnStatChange();
        }

        #endregion

        #region Power and Spawning

        /// <summary>
        /// Each activation adds the power rate, and the skull power rate for each skull on the assigned die.
        /// </summary>
        public void GainPower()
        {
            // For example, PowerRate 1 and SkullPowerRate 2 with a double-skull die gives 1 + 2*2
            // = 5 power. Any other face adds just the rate.
            int skulls = assignedDice == ActionDiceFace.SkullX2 ? 2 : assignedDice == ActionDiceFace.Skull ? 1 : 0;
            _currentPower += _spawnerData.PowerRate + skulls*_spawnerData.SkullPowerRate;

            if (OnSpawnerGainedPower != null)
                OnSpawnerGainedPower();
        }

        /// <summary>
        /// Spends power on the strongest enemy of the table that it pays for, an enemy costing its level (a random
        /// one among equals), and brings it into play on an open square next to the spawn point, straight
        /// neighbours first.
        /// </summary>
        public void SpawnUnit()
        {
            // The order of these offsets sets the preference: the four straight neighbours come
            // before the four diagonals.
            GridPoint[] offsets = {new GridPoint(0, 1), new GridPoint(1, 0), new GridPoint(0, -1), new GridPoint(-1, 0),
                new GridPoint(1, 1), new GridPoint(1, -1), new GridPoint(-1, -1), new GridPoint(-1, 1)};
            // Null when no neighbour square exists or none is open.
            ISquareScript square = offsets
                .Select(offset => DungeonController.GetSquareScript(GridPoint + offset))
                .FirstOrDefault(neighbour => neighbour != null && neighbour.IsOpen);

            // Each enemy's level is its cost, and it is affordable when the level is no more than
            // the current power.
            var affordable = _spawnerData.EnemyTable.Enemies
                .Select(enemy => new {Summary = enemy, EnemyUnitAssetRegistry.Instance.GetUnitData(enemy).Level})
                .Where(enemy => enemy.Level <= _currentPower)
                .ToList();

            // Nothing is spent unless there is both a free square and an affordable enemy.
            if (square == null || affordable.Count == 0)
                return;

            // For example, power 3 and levels 1, 3, 3 and 4 leave 1, 3 and 3 affordable. The level
            // is 3, one of the two is picked, and power drops to 0.
            int level = affordable.Max(enemy => enemy.Level);
            var choices = affordable.Where(enemy => enemy.Level == level).ToList();
            // The integer Random.Range excludes its upper bound, so every index of choices can be
            // picked.
            var choice = choices[Random.Range(0, choices.Count)];
            _currentPower -= level;

            VFXController.CreateSpawnerEffects(this, square);
            // The spawned unit is flagged to play its spawn sound.
            UnitController.Instance.SpawnEnemy(choice.Summary, Allegiance, square).GetComponentInChildren<CharacterSoundScript>().SetPlayOnSpawnSoundFlag(true);
        }

        #endregion

        #region Combat

        public override CombatActionData GenerateAttackData(IAbilityComponent abilityComponent)
        {
            var combatActionData = CombatActionData.Empty;

            combatActionData.Name = abilityComponent.AbilityName;
            combatActionData.Source = this;
            // A negative ability power becomes 0.
            combatActionData.Power = Mathf.Max(abilityComponent.Power, 0);
            combatActionData.AbilityType = abilityComponent.Type;
            combatActionData.TriggersDefenses = abilityComponent.TriggersDefenses;
            combatActionData.ValidTargets = abilityComponent.ValidTargets;
            combatActionData.IgnoreArmor = abilityComponent.Has(SpecialProperties.IgnoreArmor);
            combatActionData.IgnoreBlock = abilityComponent.Has(SpecialProperties.IgnoreBlock);
            combatActionData.AppliedStatusEffects.AddRange(abilityComponent.GetTargetStatusEffects(this));

            return combatActionData;
        }

        /// <summary>
        /// Offensive hits are reduced by block and then by armour, which is used up, as for units.
        /// </summary>
        public override void ResolveCombatAbilityAction(ICombatObject source, CombatActionData combatActionData, AbilityAction abilityAction)
        {
            // The allegiance target check is skipped when there is no source.
            if (source != null && ThisIsAValidTarget(source.Allegiance, combatActionData) == false)
                return;

            Focus();

            // Status effects land before any health change, on both defensive and non-defensive
            // actions.
            for (int i = 0; i < combatActionData.AppliedStatusEffects.Count; i++)
                Status.ApplyStatusEffect(combatActionData.AppliedStatusEffects[i]);

            if (!combatActionData.TriggersDefenses)
            {
                // Without defences the power is added to health, capped at MaxHealth. This branch
                // does not raise the damage event or add to the damage totals.
                AdjustCurrentHealth(combatActionData.Power);
                return;
            }

            int damage = combatActionData.Power;
            // Block counts for at most the hit and never below 0. For example, power 5, block 2
            // and armour 1 give blocked 2, then absorbed 1, then 2 damage, and leave armour at 0.
            int blocked = combatActionData.IgnoreBlock ? 0 : Mathf.Clamp(Status.BlockModification, 0, damage);
            damage -= blocked;
            int absorbed = combatActionData.IgnoreArmor ? 0 : Mathf.Min(_currentArmor, damage);
            damage -= absorbed;
            _currentArmor -= absorbed;

            Debug.Log(string.Format("\tCombat Log: {0} has suffered {1} damage.", Name, damage));

            AdjustCurrentHealth(-damage);
            abilityAction.AddToDamageTotals(blocked, absorbed, damage);

            if (OnSpawnerReceivedDamage != null)
                OnSpawnerReceivedDamage();
        }

        public override void ResolveDirectCombatAction(ICombatObject source, DirectActionData directActionData)
        {
            Focus();

            // Negative adjustments count as damage for the event, and status effects follow the
            // health change.
            AdjustCurrentHealth(directActionData.HealthAdjustment);
            if (directActionData.HealthAdjustment < 0 && OnSpawnerReceivedDamage != null)
                OnSpawnerReceivedDamage();

            for (int i = 0; i < directActionData.AppliedStatusEffects.Count; i++)
                Status.ApplyStatusEffect(directActionData.AppliedStatusEffects[i]);
        }

        public override void DirectHealthChange(int amount)
        {
            AdjustCurrentHealth(amount);
        }

        public override void DirectArmorChange(int amount)
        {
            // Armour stays within 0 and MaxArmor.
            _currentArmor = Mathf.Clamp(_currentArmor + amount, 0, MaxArmor);
            OnStatChange();
        }

        protected override void AdjustCurrentHealth(int delta)
        {
            // Health is capped at MaxHealth only, so it can go below zero. The dead flag makes
            // sure a second lethal hit does not add another death action.
            _currentHealth = Mathf.Min(_currentHealth + delta, MaxHealth);

            if (_currentHealth <= 0 && !dead)
            {
                Debug.Log(string.Format("{0} has been destroyed.", Name));
                dead = true;
                CombatController.AddDeathAction(this);
            }

            OnStatChange();
        }

        protected override void PrepareUnitForRemoval()
        {
            base.PrepareUnitForRemoval();
            // Removes the spawn point from the controller's list, so that the round loops there no
            // longer reach it.
            SpawnPointController.Instance.RemoveSpawnPointFromList(this);
        }

        protected override void ClearEvents()
        {
            base.ClearEvents();

            OnSpawnerGainedPower = null;
            OnSpawnerReceivedDamage = null;
        }

        private void OnDestroy()
        {
            // Drops event listeners when the game object is destroyed.
            ClearEvents();
        }

        #endregion
    }
}
