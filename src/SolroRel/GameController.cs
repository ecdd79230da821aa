using System.Linq;
using SolroRel.Adventures;
using SolroRel.Combat;
using SolroRel.DungeonSystem.TileSetup;
using SolroRel.GameStates;
using SolroRel.PlayerData;
using SolroRel.TileObjectives;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel
{
	/// <summary>
	/// Plays the encounter of the loaded tile as a chain of game states, from EncounterStart when the
	/// scene starts until EncounterEnd. Player 0 leads the heroes, player 1 the Consul.
	/// </summary>
	public class GameController : MonoBehaviour
	{
		private static GameController _instance;

		[SerializeField] private DungeonController _dungeonController;
		[SerializeField] private UnitController _unitController;
		[SerializeField] private PlayerType _heroPlayerType = PlayerType.AI;
		[SerializeField] private PlayerType _consulPlayerType = PlayerType.AI;

		private IPlayer[] _players;
		private GameState _currentGameState;
		private int _roundCount = 1;

		public static event GameStateChanged OnGameStateChanged;
		public static event SkippedDicePhase OnSkippedDicePhase;
		public static event RoundStart OnRoundStart;
		public static event RoundEnd OnRoundEnd;

		#region Properties

		public static GameController Instance
		{
			get { return _instance; }
		}

		public static GameStateID CurrentGameStateID
		{
			get { return _instance != null && _instance._currentGameState != null ? _instance._currentGameState.ID : GameStateID.EncounterStart; }
		}

		public IGameStateInput CurrentGameStateInput
		{
			get { return _currentGameState; }
		}

		public IPlayer[] Players
		{
			get { return _players; }
		}

		/// <summary>
		/// The player whose turn it is in the turn order.
		/// </summary>
		public IPlayer ActivePlayer
		{
			get { return _players[TurnOrder.CurrentPlayerIndex]; }
		}

		public int RoundCount
		{
			get { return _roundCount; }
		}

		public TileDataAsset LoadedTileData
		{
			get { return AdventureManager.Instance.CurrentTileData; }
		}

		/// <summary>
		/// Once the board is set up: true when no hero is left, or when the tile's objective (defeating
		/// the Consul) is met.
		/// </summary>
		public bool EncounterHasEnded
		{
			get
			{
				return _currentGameState != null
					&& _currentGameState.ID != GameStateID.EncounterStart
					&& (!_unitController.GetAllegianceUnits(Allegiance.Heroes).Any(unit => unit.IsValidTarget)
						|| LevelObjectivesController.ObjectivesComplete);
			}
		}

		#endregion

		private void Awake()
		{
			_instance = this;
		}

		private void Start()
		{
			_players = new IPlayer[] {
				new Player(0, Allegiance.Heroes, _heroPlayerType),
				new Player(1, Allegiance.Consul, _consulPlayerType)
			};

			TransitionToNewGameState(new EncounterStart(this, _dungeonController, _unitController));
		}

		/// <summary>
		/// An encounter decided during an activation ends once the combat queue has played out.
		/// </summary>
		private void Update()
		{
			if (!(_currentGameState is EncounterEnd) && EncounterHasEnded && !CombatController.InProgress)
				TransitionToNewGameState(new EncounterEnd(this, _dungeonController, _unitController));
		}

		/// <summary>
		/// Drops the state and selection listeners of the scene's objects, so one that never unsubscribed
		/// (a state that was running when the scene went) is not called from the next scene's encounter.
		/// </summary>
		private void OnDestroy()
		{
			if (_instance == this)
			{
				_instance = null;
				OnGameStateChanged = null;
				SelectionController.ClearListeners();
			}
		}

		/// <summary>
		/// Ends the current state and starts the new one; once the encounter has ended every transition
		/// leads to EncounterEnd, which is final.
		/// </summary>
		public void TransitionToNewGameState(GameState newGameState)
		{
			if (_currentGameState is EncounterEnd)
				return;

			if (EncounterHasEnded)
				newGameState = new EncounterEnd(this, _dungeonController, _unitController);

			if (_currentGameState != null)
				_currentGameState.End();

			_currentGameState = newGameState;

			if (OnGameStateChanged != null)
				OnGameStateChanged(newGameState.ID);

			newGameState.Start();
		}

		public void RoundHasBegan()
		{
			if (OnRoundStart != null)
				OnRoundStart();
		}

		public void RoundHasEnded()
		{
			if (OnRoundEnd != null)
				OnRoundEnd();

			_roundCount++;
		}

		public void SkippedDicePhase()
		{
			if (OnSkippedDicePhase != null)
				OnSkippedDicePhase();
		}
	}
}
