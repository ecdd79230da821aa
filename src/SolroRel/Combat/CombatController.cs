using System.Collections;
using System.Collections.Generic;
using ReusableScripts.MonoBehaviours;
using SolroRel.Abilities;
using SolroRel.Units;

namespace SolroRel.Combat {
	/// <summary>
	/// The queue of combat actions. Actions wait in order until RunCombatQueue plays them one after
	/// another over frames, each with its delays; actions queued while it runs are played too.
	/// </summary>
	public class CombatController : AutoGeneratingSingletonMonoBehaviour<CombatController> {
		private readonly Queue<CombatAction> _pendingActions = new Queue<CombatAction>();
		private readonly HashSet<ICombatObject> _dyingObjects = new HashSet<ICombatObject>();
		private CombatEnd _onQueueFinished;
		private bool _inProgress;

		public static int PendingActionsCount {
			get {
				return Instance._pendingActions.Count;
			}
		}

		public static bool InProgress {
			get {
				return Instance._inProgress;
			}
		}

		/// <summary>
		/// An ability used by its source: the source turns to the target square and plays the
		/// component's animation before it resolves on the squares of the damage zone.
		/// </summary>
		public static void AddAbilityAction(ICombatObject source, IAbilityComponent abilityComponent, ISquareScript targetSquare, List<GridPoint> damageZonePoints) {
			Instance._pendingActions.Enqueue(new AbilityAction(source, abilityComponent, targetSquare, GetSquares(damageZonePoints), true));
		}

		/// <summary>
		/// An ability that triggers by itself (on assignment, round start or end, death): it resolves
		/// without animating its source.
		/// </summary>
		public static void AddPassiveAbilityAction(ICombatObject source, IAbilityComponent abilityComponent, ISquareScript targetSquare, List<GridPoint> damageZonePoints) {
			Instance._pendingActions.Enqueue(new AbilityAction(source, abilityComponent, targetSquare, GetSquares(damageZonePoints), false));
		}

		public static void AddDirectAction(ICombatObject source, ICombatObject target, DirectActionData directActionData) {
			Instance._pendingActions.Enqueue(new DirectAction(source, target, directActionData));
		}

		/// <summary>
		/// An object dies once, however often its health drops to 0 or below.
		/// </summary>
		public static void AddDeathAction(ICombatObject combatObject) {
			if (Instance._dyingObjects.Add(combatObject))
				Instance._pendingActions.Enqueue(new DeathAction(combatObject));
		}

		public static void AddWaitAction(float delay) {
			Instance._pendingActions.Enqueue(new WaitAction(delay));
		}

		/// <summary>
		/// The callback runs once the queue is empty. Called while the queue runs, the callback is
		/// added to those already waiting.
		/// </summary>
		public static void RunCombatQueue(CombatEnd onQueueFinished) {
			Instance._onQueueFinished += onQueueFinished;

			if (!Instance._inProgress)
				Instance.StartCoroutine(Instance.RunQueue());
		}

		private IEnumerator RunQueue() {
			_inProgress = true;

			while (_pendingActions.Count > 0)
				yield return _pendingActions.Dequeue().Run();

			_inProgress = false;

			CombatEnd onQueueFinished = _onQueueFinished;
			_onQueueFinished = null;
			if (onQueueFinished != null)
				onQueueFinished();
		}

		private static ISquareScript[] GetSquares(List<GridPoint> gridPoints) {
			List<ISquareScript> squares = new List<ISquareScript>();
			foreach (GridPoint gridPoint in gridPoints) {
				ISquareScript square = DungeonController.GetSquareScript(gridPoint);
				if (square != null)
					squares.Add(square);
			}

			return squares.ToArray();
		}

		private class DirectAction : CombatAction {
			private readonly ICombatObject _target;
			private readonly DirectActionData _directActionData;

			public DirectAction(ICombatObject source, ICombatObject target, DirectActionData directActionData) : base(source) {
				_target = target;
				_directActionData = directActionData;
			}

			/// <summary>
			/// A target that died or left the game while the action waited is skipped.
			/// </summary>
			protected override void Resolve() {
				if (_target.IsValidTarget)
					_target.ResolveDirectCombatAction(Source, _directActionData);
			}
		}

		private class DeathAction : CombatAction {
			public DeathAction(ICombatObject combatObject) : base(combatObject) { }

			protected override void Resolve() {
				Source.Death();
			}
		}

		private class WaitAction : CombatAction {
			public WaitAction(float delay) : base(null) {
				SetDelayAfterResolve(delay);
			}

			protected override void Resolve() { }
		}
	}
}
