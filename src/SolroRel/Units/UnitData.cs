/*
 * Holds one unit's stats, abilities, dice faces and AI targets. The public constructor builds an
 * enemy from its summary and loaded data. The protected one takes every value directly, and heroes
 * are passed as UnitData from a derived HeroData. Abilities are wrapped once at construction.
 * Current health is the only value that changes after construction.
 */
using System.Collections.Generic;
using System.Linq;
using CharacterData;
using CharacterData.Ability;
using CharacterData.Enemy;
using SolroRel.Abilities;
using SolroRel.AI;
using SolroRel.DiceSystem;
using UnityEngine;

namespace SolroRel.Units
{
    public class UnitData : IUnitData
    {
        private readonly string _name;
        private readonly string _defaultName;
        private readonly string _unitTitle;
        private readonly Unit.IUnitData _baseUnitData;
        private readonly UnitRank _rank;
        private readonly int _healthTotal;
        private readonly int _armorBase;
        private readonly int _movementAmount;
        private readonly Sprite _unitPortrait;
        private readonly List<IAbility> _abilities;
        private readonly List<ActionDiceFace> _dieFaces;
        private readonly IArtificialIntelligenceData _aiData;

        private int _currentHealth;

        /// <summary>
        /// An enemy from its summary and the data loaded for it.
        /// </summary>
        public UnitData(IEnemySummaryData summaryData, IEnemyUnitData enemyData)
            : this(summaryData.Name, summaryData.Name, enemyData.Rank.ToString(), enemyData, enemyData.Rank,
                enemyData.Health, enemyData.Armor, enemyData.Movement, enemyData.Portraits.Neutral,
                enemyData.Abilities, enemyData.DieFaces, enemyData.ArtificialIntelligence)
        {
        }

        protected UnitData(string name, string defaultName, string unitTitle, Unit.IUnitData baseUnitData, UnitRank rank,
            int health, int armor, int movement, Sprite portrait, IEnumerable<IAbilityData> abilities,
            IEnumerable<ActionDiceFace> dieFaces, IArtificialIntelligenceData aiData)
        {
            _name = name;
            _defaultName = defaultName;
            _unitTitle = unitTitle;
            _baseUnitData = baseUnitData;
            _rank = rank;
            _healthTotal = health;
            _armorBase = armor;
            _movementAmount = movement;
            _unitPortrait = portrait;
            // Each ability data is wrapped in a new Ability here once, so every later ability
            // query returns these same instances.
            _abilities = abilities.Select(abilityData => (IAbility) new Ability(abilityData)).ToList();
            // Copied into the unit's own list, which backs every GetDiceData call.
            _dieFaces = dieFaces.ToList();
            _aiData = aiData;
            // A unit starts at full health.
            _currentHealth = health;
        }

        public string Name { get { return _name; } }
        public string DefaultName { get { return _defaultName; } }
        public string UnitTitle { get { return _unitTitle; } }
        public Unit.IUnitData BaseUnitData { get { return _baseUnitData; } }
        public UnitRank Rank { get { return _rank; } }

        public int CurrentHealth
        {
            get { return _currentHealth; }
            // The setter stores any value as given, with no range check.
            set { _currentHealth = value; }
        }

        public int HealthTotal { get { return _healthTotal; } }
        public int ArmorBase { get { return _armorBase; } }
        public int MovementAmount { get { return _movementAmount; } }
        public Sprite UnitPortrait { get { return _unitPortrait; } }

        /// <summary>
        /// The first actively cast ability that strikes at defences; null for a unit without one.
        /// </summary>
        public IAbility StandardAttack
        {
            get
            {
                // An ability counts only if the first of its parts triggers defences.
                return _abilities.FirstOrDefault(ability => ability.TriggerType == AbilityTriggerType.OnCast
                    && ability.GetFirst().TriggersDefenses);
            }
        }

        /// <summary>
        /// Each read returns a new list, so callers can change it without touching the AI data.
        /// </summary>
        public List<AITarget> OffensiveTargets { get { return _aiData.OffensiveTargets.ToList(); } }
        public List<AITarget> DefensiveTargets { get { return _aiData.DefensiveTargets.ToList(); } }
        public List<AITarget> NeutralTargets { get { return _aiData.NeutralTargets.ToList(); } }
        public List<IAgentAction> MoveActions { get { return _aiData.MovementAgentActions.ToList(); } }
        public List<IAgentAction> AimedActions { get { return _aiData.AimedAgentActions.ToList(); } }

        public IActionDiceData GetDiceData()
        {
            // Builds new dice data from the faces on every call.
            return new ActionDiceData(_dieFaces);
        }

        public List<IAbility> GetAbilities(AbilityTriggerType triggerType)
        {
            // Filtered by trigger type into a new list, so the result can be changed freely.
            return _abilities.Where(ability => ability.TriggerType == triggerType).ToList();
        }

        public List<IAbility> GetAllAbilities()
        {
            return _abilities.ToList();
        }
    }
}
