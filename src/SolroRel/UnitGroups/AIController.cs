using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CharacterData;
using CharacterData.Enemy;
using CharacterData.Hero;
using SolroRel.Abilities;
using SolroRel.AI;
using SolroRel.GameStates;
using SolroRel.LineOfSightSystem;
using SolroRel.Pathfinding;
using SolroRel.PlayerSettingsData;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;
using SolroRel.Zones;
using UnityEngine;

namespace SolroRel.UnitGroups
{
    /// <summary>
    /// Runs the activations of AI players' units and of spawn points. A unit acts through its AI data: the goal
    /// picked from its health at round start chooses its movement and aimed agent actions and the order in which
    /// it ranks targets; it then moves along an AStar path and uses an ability through the same commands a
    /// human's activation uses, one step at a time.
    /// </summary>
    public class AIController : MonoBehaviour
    {
        private static AIController _instance;

        private readonly Dictionary<UnitScript, GoalType> _agentGoals = new Dictionary<UnitScript, GoalType>();

        private ActivationHandler _activationHandler;

        public static AIController Instance
        {
            get { return _instance; }
        }

        private static float StepPause
        {
            get { return PlayerSettings.GameSpeed == GameSpeed.Slow ? 0.6f : 0.25f; }
        }

        private void Awake()
        {
            _instance = this;
        }

        private void OnDestroy()
        {
            if (_instance == this)
                _instance = null;
        }

        #region Activation

        /// <summary>
        /// Starts the activation of one of the active player's objects of the token's group type: a unit, or on
        /// spawn point tokens a spawn point.
        /// </summary>
        public static void CreateAIActivationHandler(PrimaryActivationPhase phase, UnitGroupType tokenType)
        {
            EndAIActivation();

            CombatObject agent = PickAgent(phase, tokenType);
            if (agent == null)
            {
                phase.UnitActivationHasEnded();
                return;
            }

            ActivationHandler handler = new ActivationHandler(phase, agent);
            _instance._activationHandler = handler;
            _instance.StartCoroutine(agent is SpawnPoint ? handler.ActivateSpawnPoint() : handler.ActivateUnit());
        }

        public static void ContinueAIUnitActivation()
        {
            if (_instance._activationHandler != null)
                _instance.StartCoroutine(_instance._activationHandler.NextStep());
        }

        public static void ContinueAIUnitActionSequence(int actionSequenceIndex)
        {
            if (_instance._activationHandler != null)
                _instance.StartCoroutine(_instance._activationHandler.ContinueActionSequence(actionSequenceIndex));
        }

        public static void EndAIActivation()
        {
            _instance.StopAllCoroutines();
            _instance._activationHandler = null;
        }

        /// <summary>
        /// The active player's objects in a group of the token's type that have not activated this round; while a
        /// group is part way through its activation only its members. The one closest to an enemy goes first.
        /// </summary>
        private static CombatObject PickAgent(PrimaryActivationPhase phase, UnitGroupType tokenType)
        {
            return GetCombatObjects()
                .Where(obj => obj.Player == GameController.Instance.ActivePlayer && !obj.HasActivatedThisRound)
                .Where(obj => obj.UnitGroup != null && obj.UnitGroup.Type == tokenType)
                .Where(obj => phase.ActiveUnitGroup == null || obj.UnitGroup == phase.ActiveUnitGroup)
                .OrderBy(obj => GetEnemies(obj).Select(enemy => Distance(obj.GridPoint, enemy.GridPoint)).DefaultIfEmpty(int.MaxValue).Min())
                .FirstOrDefault();
        }

        #endregion

        #region Goals

        /// <summary>
        /// Above the offensive threshold of its health a unit is offensive, at or below the defensive one
        /// defensive, neutral in between.
        /// </summary>
        public static void UpdateAllAgentGoals()
        {
            _instance._agentGoals.Clear();

            foreach (UnitScript unit in UnitController.GetUnits())
            {
                if (unit.Player.Type == PlayerType.AI)
                    _instance._agentGoals[unit] = DecideGoal(unit);
            }
        }

        public void UnitHasDied(UnitScript unit)
        {
            _agentGoals.Remove(unit);
        }

        private static GoalType DecideGoal(UnitScript unit)
        {
            IArtificialIntelligenceData aiData = unit.BaseUnitData is IHeroData
                ? ((IHeroData) unit.BaseUnitData).ArtificialIntelligenceData
                : ((IEnemyUnitData) unit.BaseUnitData).ArtificialIntelligence;

            if (unit.HealthPercent > aiData.OffensiveThreshold)
                return GoalType.Offensive;

            if (unit.HealthPercent <= aiData.DefensiveThreshold)
                return GoalType.Defensive;

            return GoalType.Neutral;
        }

        /// <summary>
        /// Units that came into play after the round started get their goal on their first turn.
        /// </summary>
        private static GoalType GetGoal(UnitScript unit)
        {
            GoalType goal;
            if (!_instance._agentGoals.TryGetValue(unit, out goal))
            {
                goal = DecideGoal(unit);
                _instance._agentGoals[unit] = goal;
            }

            return goal;
        }

        #endregion

        #region Targets

        private static IEnumerable<CombatObject> GetEnemies(ICombatObject agent)
        {
            return GetCombatObjects().Where(obj => obj.Allegiance != Allegiance.None && obj.Allegiance != agent.Allegiance);
        }

        private static IEnumerable<CombatObject> GetAllies(ICombatObject agent)
        {
            return GetCombatObjects().Where(obj => obj.Allegiance == agent.Allegiance);
        }

        private static IEnumerable<CombatObject> GetCombatObjects()
        {
            return UnitController.GetUnits().Cast<CombatObject>()
                .Concat(SpawnPointController.Instance.GetAllSpawnPoints())
                .Where(obj => obj.IsValidTarget);
        }

        /// <summary>
        /// Sorts the candidates by each target priority of the goal in turn, the first priority deciding most.
        /// </summary>
        private static List<CombatObject> RankTargets(UnitScript agent, IEnumerable<CombatObject> candidates, GoalType goal)
        {
            IOrderedEnumerable<CombatObject> ranked = candidates.OrderBy(candidate => 0);

            foreach (AITarget priority in agent.GetAITargetPrioritiesForGoal(goal))
            {
                switch (priority)
                {
                    case AITarget.Nearest:
                        ranked = ranked.ThenBy(candidate => Distance(agent.GridPoint, candidate.GridPoint));
                        break;
                    case AITarget.LowestHealth:
                        ranked = ranked.ThenBy(candidate => GetHealth(candidate));
                        break;
                    case AITarget.HighestAggro:
                        ranked = ranked.ThenByDescending(candidate => candidate is UnitScript ? ((UnitScript) candidate).CurrentAggro : 0);
                        break;
                }
            }

            return ranked.ToList();
        }

        private static int GetHealth(CombatObject combatObject)
        {
            return combatObject is UnitScript ? ((UnitScript) combatObject).CurrentHealth : ((SpawnPoint) combatObject).CurrentHealth;
        }

        private static int GetMaxHealth(CombatObject combatObject)
        {
            return combatObject is UnitScript ? ((UnitScript) combatObject).MaxHealth : ((SpawnPoint) combatObject).MaxHealth;
        }

        #endregion

        #region Abilities

        /// <summary>
        /// The castable abilities that fit the aimed agent action, those needing the assigned die first, then
        /// the strongest.
        /// </summary>
        private static IEnumerable<IAbility> GetAbilitiesFor(UnitScript agent, AgentActionType actionType)
        {
            return agent.GetActiveAbilities(AbilityTriggerType.OnCast)
                .Where(ability => ability.Length > 0 && Fits(ability.GetFirst(), actionType))
                .OrderByDescending(ability => ability.CastingRequirement != ActionDiceFace.None)
                .ThenByDescending(ability => ability.GetFirst().Power);
        }

        private static bool Fits(IAbilityComponent component, AgentActionType actionType)
        {
            switch (actionType)
            {
                case AgentActionType.AttackTarget:
                    return component.Type == AbilityType.Offensive && component.CanTarget(ValidTargets.Enemies) && !component.IsAreaOfEffect;
                case AgentActionType.AttackTargetAOE:
                    return component.Type == AbilityType.Offensive && component.CanTarget(ValidTargets.Enemies) && component.IsAreaOfEffect;
                case AgentActionType.DebuffTarget:
                    return component.CanTarget(ValidTargets.Enemies) && component.ApplyToTarget.Count > 0;
                case AgentActionType.SupportAlly:
                    return component.Type == AbilityType.Supportive && (component.CanTarget(ValidTargets.Allies) || component.CanTarget(ValidTargets.Self));
                case AgentActionType.SpawnNearTarget:
                    return component.SpawnEffectActions.Count > 0;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The candidates an aimed agent action works on: wounded allies for support, enemies otherwise.
        /// </summary>
        private static IEnumerable<CombatObject> GetTargetCandidates(UnitScript agent, AgentActionType actionType)
        {
            if (actionType == AgentActionType.SupportAlly)
                return GetAllies(agent).Where(ally => GetHealth(ally) < GetMaxHealth(ally));

            return GetEnemies(agent);
        }

        /// <summary>
        /// The square to aim the component at from the given square so that it reaches the target, or null.
        /// Spawning components aim at the open square in range nearest the target.
        /// </summary>
        private static ISquareScript GetAimSquare(UnitScript agent, IAbilityComponent component, GridPoint from, CombatObject target)
        {
            if (component.SpawnEffectActions.Count > 0)
            {
                return GetSquares()
                    .Where(square => square.IsOpen && InRange(component, from, square.GridPoint))
                    .OrderBy(square => Distance(square.GridPoint, target.GridPoint))
                    .FirstOrDefault();
            }

            ValidTargets required = target == agent ? ValidTargets.Self
                : target.Allegiance == agent.Allegiance ? ValidTargets.Allies : ValidTargets.Enemies;
            if (!component.CanTarget(required))
                return null;

            if (component.AimingType == AimingType.Self)
            {
                return GridZoneController.GetDamageZoneGridPoints(from, component).Contains(target.GridPoint)
                    ? DungeonController.GetSquareScript(from)
                    : null;
            }

            return InRange(component, from, target.GridPoint) ? target.CurrentSquare : null;
        }

        private static bool InRange(IAbilityComponent component, GridPoint from, GridPoint to)
        {
            int distance = Distance(from, to);
            return distance >= component.RangeMin && distance <= component.RangeMax
                && (distance <= 1 || LineOfSight.HasLineOfSightFromTo(from, to));
        }

        #endregion

        #region Board

        private static int Distance(GridPoint a, GridPoint b)
        {
            return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y);
        }

        private static IEnumerable<ISquareScript> GetSquares()
        {
            for (int x = 0; x < PathNode.GetLength(0); x++)
            {
                for (int y = 0; y < PathNode.GetLength(1); y++)
                {
                    ISquareScript square = DungeonController.GetSquareScript(x, y);
                    if (square != null)
                        yield return square;
                }
            }
        }

        /// <summary>
        /// The AStar path from the unit to the square, or null when AStar finds no way there: it then hands back
        /// just the two ends and leaves the end without a parent.
        /// </summary>
        private static List<GridPoint> FindPath(UnitScript unit, GridPoint to)
        {
            if (to == unit.GridPoint)
                return new List<GridPoint> {to};

            List<GridPoint> path = AStar.astar.FindPath(unit.GridPoint, to, unit.Allegiance);
            return PathNode.GetPathNode(to.x, to.y).parent != null ? path : null;
        }

        /// <summary>
        /// A straight step costs 1 and a diagonal one 2, as AStar weighs them.
        /// </summary>
        private static int PathCost(List<GridPoint> path)
        {
            int cost = 0;
            for (int i = 1; i < path.Count; i++)
                cost += Distance(path[i - 1], path[i]);
            return cost;
        }

        /// <summary>
        /// The paths to every open square the unit can reach with its movement, its own square included.
        /// </summary>
        private static List<List<GridPoint>> GetReachablePaths(UnitScript unit)
        {
            List<List<GridPoint>> paths = new List<List<GridPoint>> {new List<GridPoint> {unit.GridPoint}};

            foreach (ISquareScript square in GetSquares())
            {
                if (!square.IsOpen || Distance(unit.GridPoint, square.GridPoint) > unit.MovementRange)
                    continue;

                List<GridPoint> path = FindPath(unit, square.GridPoint);
                if (path != null && PathCost(path) <= unit.MovementRange)
                    paths.Add(path);
            }

            return paths;
        }

        #endregion

        /// <summary>
        /// One AI activation: the agent, and for a unit the agent actions of its goal and the steps still to
        /// take.
        /// </summary>
        private class ActivationHandler
        {
            private readonly PrimaryActivationPhase _phase;
            private readonly CombatObject _agent;
            private readonly Queue<bool> _steps = new Queue<bool>();

            private GoalType _goal;
            private IAgentAction _moveAction;
            private IAbility _ability;
            private CombatObject _target;

            public ActivationHandler(PrimaryActivationPhase phase, CombatObject agent)
            {
                _phase = phase;
                _agent = agent;
            }

            private UnitScript Unit
            {
                get { return (UnitScript) _agent; }
            }

            /// <summary>
            /// The spawn point takes the token, gains its power, then spawns what the power pays for.
            /// </summary>
            public IEnumerator ActivateSpawnPoint()
            {
                SpawnPoint spawnPoint = (SpawnPoint) _agent;

                TurnOrder.Instance.CommittedToActivation(spawnPoint.UnitGroup);
                spawnPoint.SetToActive();
                yield return new WaitForSeconds(StepPause);

                spawnPoint.GainPower();
                yield return new WaitForSeconds(StepPause);

                spawnPoint.SpawnUnit();
                yield return new WaitForSeconds(StepPause);

                spawnPoint.SetToInactive();
                spawnPoint.ActivationComplete();
                _phase.UnitActivationHasEnded();
            }

            /// <summary>
            /// The move step (true) and the action step (false) are queued in the order of the movement agent
            /// action's preference; a unit whose movement action is to sit, or has none, still takes its move step
            /// by skipping it.
            /// </summary>
            public IEnumerator ActivateUnit()
            {
                _goal = GetGoal(Unit);
                _moveAction = Unit.GetAIMoveActions().FirstOrDefault(action => action.GoalType == _goal);

                bool moveAfterAction = _moveAction != null && _moveAction.MovePreference == AgentMovePreference.AfterAction;

                _phase.SetUnitAsActive(Unit);
                _phase.SetUnitActivationType(moveAfterAction ? UnitActivationType.ActionThenMove : UnitActivationType.MoveThenAction);

                _steps.Enqueue(!moveAfterAction);
                _steps.Enqueue(moveAfterAction);

                return NextStep();
            }

            public IEnumerator NextStep()
            {
                yield return new WaitForSeconds(StepPause);

                if (_steps.Count == 0 || !Unit.IsValidTarget)
                    yield break;

                if (_steps.Dequeue())
                    yield return Move();
                else
                    yield return Act();
            }

            public IEnumerator ContinueActionSequence(int index)
            {
                yield return new WaitForSeconds(StepPause);

                IAbilityComponent component = _ability.Get(index);
                ISquareScript aimSquare = _target != null && _target.IsValidTarget && Unit.IsValidTarget
                    ? GetAimSquare(Unit, component, Unit.GridPoint, _target)
                    : null;

                if (aimSquare == null)
                {
                    _phase.SkipCurrentActionStep(Unit);
                    yield break;
                }

                yield return Aim(component, aimSquare);
            }

            private IEnumerator Move()
            {
                List<GridPoint> path = _moveAction == null || _moveAction.MovePreference == AgentMovePreference.None
                    ? null
                    : ChoosePath();

                if (path == null || path.Count < 2)
                {
                    _phase.SkipMoveAction(Unit);
                    yield break;
                }

                ISquareScript destination = DungeonController.GetSquareScript(path.Last());
                _phase.MoveToSquare(Unit, destination, Unit.CurrentSquare);
                yield return new WaitForSeconds(StepPause);

                _phase.CompleteMove(Unit, destination);
            }

            /// <summary>
            /// The aimed agent actions of the goal are tried first, then the others; each uses the first target
            /// by the goal's priorities that one of its abilities reaches from where the unit stands.
            /// </summary>
            private IEnumerator Act()
            {
                IEnumerable<IAgentAction> aimedActions = Unit.GetAIAimedActions().OrderBy(action => action.GoalType != _goal);

                foreach (IAgentAction aimedAction in aimedActions)
                {
                    foreach (CombatObject target in RankTargets(Unit, GetTargetCandidates(Unit, aimedAction.ActionType), _goal))
                    {
                        foreach (IAbility ability in GetAbilitiesFor(Unit, aimedAction.ActionType))
                        {
                            ISquareScript aimSquare = GetAimSquare(Unit, ability.GetFirst(), Unit.GridPoint, target);
                            if (aimSquare == null)
                                continue;

                            _ability = ability;
                            _target = target;
                            yield return Aim(ability.GetFirst(), aimSquare);
                            yield break;
                        }
                    }
                }

                _phase.SkipAimedAction(Unit);
            }

            private IEnumerator Aim(IAbilityComponent component, ISquareScript aimSquare)
            {
                _phase.AimAction(Unit, component, aimSquare);
                yield return new WaitForSeconds(StepPause);
                _phase.CompleteAimedAction(Unit, component, aimSquare);
            }

            /// <summary>
            /// The path to the reachable square the movement agent action prefers. Moving to or flanking the
            /// target first looks for squares from where an ability of the goal's aimed actions reaches the target.
            /// </summary>
            private List<GridPoint> ChoosePath()
            {
                List<List<GridPoint>> paths = GetReachablePaths(Unit);
                List<CombatObject> allies = GetAllies(Unit).Where(ally => ally != _agent).ToList();

                switch (_moveAction.ActionType)
                {
                    case AgentActionType.MoveToTarget:
                    case AgentActionType.FlankTarget:
                        CombatObject target = RankTargets(Unit, GetEnemies(Unit), _goal).FirstOrDefault();
                        if (target == null)
                            return null;

                        List<IAbility> abilities = Unit.GetAIAimedActions()
                            .Where(action => action.GoalType == _goal)
                            .SelectMany(action => GetAbilitiesFor(Unit, action.ActionType))
                            .ToList();

                        List<List<GridPoint>> reaching = paths
                            .Where(path => abilities.Any(ability => GetAimSquare(Unit, ability.GetFirst(), path.Last(), target) != null))
                            .ToList();

                        if (reaching.Count == 0)
                            return paths.OrderBy(path => Distance(path.Last(), target.GridPoint)).ThenBy(PathCost).First();

                        if (_moveAction.ActionType == AgentActionType.FlankTarget)
                            return reaching.OrderByDescending(path => allies.Select(ally => Distance(path.Last(), ally.GridPoint)).DefaultIfEmpty(0).Min()).ThenBy(PathCost).First();

                        return reaching.OrderBy(PathCost).First();

                    case AgentActionType.MoveToNearestAlly:
                        return paths.OrderBy(path => allies.Select(ally => Distance(path.Last(), ally.GridPoint)).DefaultIfEmpty(0).Min()).ThenBy(PathCost).First();

                    case AgentActionType.MoveToNearestSquadLeader:
                        CombatObject leader = allies
                            .Where(ally => ally.UnitGroup == _agent.UnitGroup && ally.UnitGroup.Type == UnitGroupType.Squad && ally.Rank > Unit.Rank)
                            .OrderByDescending(ally => ally.Rank)
                            .FirstOrDefault();
                        if (leader == null)
                            goto case AgentActionType.MoveToNearestAlly;

                        return paths.OrderBy(path => Distance(path.Last(), leader.GridPoint)).ThenBy(PathCost).First();

                    case AgentActionType.MoveToAllies:
                        return paths.OrderBy(path => allies.Sum(ally => Distance(path.Last(), ally.GridPoint))).ThenBy(PathCost).First();

                    default:
                        return null;
                }
            }
        }
    }
}
