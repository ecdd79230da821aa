using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SolroRel.GameStates;
using SolroRel.TurnOrderSystem;
using SolroRel.UI;
using SolroRel.Units;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.DiceSystem {
	/// <summary>
	/// Runs the dice phase. Every combat object in play that has an action die and none assigned rolls
	/// it into its player's pool. The players then take turns, from player 0 on, each giving one die of
	/// their pool to one of their objects that has none yet, until no player has a die and an object
	/// left. An AI player gives the first die to the object that rolled it; a human picks the die and the
	/// object.
	/// </summary>
	public class DiceController : MonoBehaviour {
		private class RolledDice {
			public CombatObject Roller;
			public ActionDiceFace Face;
		}

		[SerializeField] private Image _heldDiceImage;
		[SerializeField] private RectTransform _poolContainer;
		[SerializeField] private MouseOverZone _poolDicePrefab;

		private SetupPhase _setupPhase;
		private List<RolledDice>[] _pools;
		private int _selectedDiceIndex;
		private CombatObject _selectedUnit;
		private bool _holdingDice;
		private readonly List<GameObject> _poolImages = new List<GameObject>();

		/// <summary>
		/// The player's objects in play that take a die this round: those with a die and none assigned yet.
		/// </summary>
		public static List<CombatObject> GetDiceReceivers(int playerIndex) {
			return UnitController.GetUnits().Cast<CombatObject>()
				.Concat(SpawnPointController.Instance.GetAllSpawnPoints())
				.Where(combatObject => combatObject.IsValidTarget
					&& combatObject.Player.PlayerIndex == playerIndex
					&& combatObject.AssignedDice == ActionDiceFace.None
					&& combatObject.GetDiceData().DieFaces.Count > 0)
				.ToList();
		}

		public void Setup(SetupPhase setupPhase) {
			_setupPhase = setupPhase;
			_pools = GameController.Instance.Players
				.Select(player => GetDiceReceivers(player.PlayerIndex).Select(Roll).ToList())
				.ToArray();
			_selectedUnit = null;
			_holdingDice = false;
			_heldDiceImage.gameObject.SetActive(false);

			StartAssignmentTurn(TurnOrder.CurrentPlayerIndex);
		}

		private static RolledDice Roll(CombatObject combatObject) {
			ReadOnlyCollection<ActionDiceFace> dieFaces = combatObject.GetDiceData().DieFaces;
			return new RolledDice { Roller = combatObject, Face = dieFaces[Random.Range(0, dieFaces.Count)] };
		}

		#region Turns

		/// <summary>
		/// The turn goes to the player, or past them to the next one with a die and an object left; with
		/// nobody left the phase is done.
		/// </summary>
		private void StartAssignmentTurn(int playerIndex) {
			for (int i = 0; i < _pools.Length; i++) {
				int player = (playerIndex + i)%_pools.Length;
				if (_pools[player].Count == 0 || GetDiceReceivers(player).Count == 0)
					continue;

				_selectedDiceIndex = 0;
				TurnOrder.Instance.SetCurrentPlayer(player);
				ShowPool(_pools[player]);

				if (GameController.Instance.Players[player].Type == PlayerType.AI)
					AssignAIDice(player);

				return;
			}

			ShowPool(new List<RolledDice>());
			_setupPhase.AllDiceHaveBeenAssigned();
		}

		/// <summary>
		/// One image per die of the pool with its face; pointing at one selects it and shows its face's tooltip.
		/// </summary>
		private void ShowPool(List<RolledDice> pool) {
			foreach (GameObject image in _poolImages)
				Destroy(image);
			_poolImages.Clear();

			for (int i = 0; i < pool.Count; i++) {
				int index = i;
				ActionDiceFace face = pool[i].Face;
				MouseOverZone die = Instantiate(_poolDicePrefab);
				die.transform.SetParent(_poolContainer, false);
				die.name = "Die " + (i + 1);
				die.GetComponent<Image>().sprite = IconManager.GetSprite(face);
				die.OnMouseOver += mouseOver => {
					if (!mouseOver) {
						Tooltips.Clear();
						return;
					}
					_selectedDiceIndex = index;
					Tooltips.ShowTooltip(face, die.transform.position);
				};
				_poolImages.Add(die.gameObject);
			}
		}

		private void AssignAIDice(int player) {
			List<CombatObject> receivers = GetDiceReceivers(player);
			RolledDice dice = _pools[player][0];

			Assign(player, 0, receivers.Contains(dice.Roller) ? dice.Roller : receivers[0]);
		}

		private void Assign(int player, int diceIndex, CombatObject receiver) {
			ActionDiceFace face = _pools[player][diceIndex].Face;
			_pools[player].RemoveAt(diceIndex);

			receiver.AssignActionDice(face);

			StartAssignmentTurn(player + 1);
		}

		/// <summary>
		/// Gives the selected die to the receiver if the player whose turn it is, a human, may give it.
		/// </summary>
		private void AssignSelectedDiceTo(CombatObject receiver) {
			int player = TurnOrder.CurrentPlayerIndex;
			if (!TurnOrder.IsHumanTurn || receiver == null || !GetDiceReceivers(player).Contains(receiver))
				return;

			Assign(player, _selectedDiceIndex, receiver);
		}

		#endregion

		#region Human Input

		public void SetSelectedUnit(IUnitScript unit) {
			_selectedUnit = unit as CombatObject;
		}

		public void AssignSelectedDiceToSelectedUnit() {
			AssignSelectedDiceTo(_selectedUnit);
		}

		/// <summary>
		/// East and west step through the pool of the player whose turn it is.
		/// </summary>
		public void GamepadPrimaryNav(NavDir navDir) {
			int poolSize = _pools[TurnOrder.CurrentPlayerIndex].Count;
			if (poolSize == 0)
				return;

			if (navDir == NavDir.East)
				_selectedDiceIndex = (_selectedDiceIndex + 1)%poolSize;
			else if (navDir == NavDir.West)
				_selectedDiceIndex = (_selectedDiceIndex + poolSize - 1)%poolSize;
		}

		/// <summary>
		/// Picks up the selected die; it follows the pointer until released.
		/// </summary>
		public void MousePrimaryPressed() {
			if (!TurnOrder.IsHumanTurn || _pools[TurnOrder.CurrentPlayerIndex].Count == 0)
				return;

			_holdingDice = true;
			_heldDiceImage.sprite = IconManager.GetSprite(_pools[TurnOrder.CurrentPlayerIndex][_selectedDiceIndex].Face);
			_heldDiceImage.gameObject.SetActive(true);
			MouseMoved();
		}

		public void MouseMoved() {
			if (_holdingDice)
				_heldDiceImage.transform.position = Input.mousePosition;
		}

		/// <summary>
		/// A die held over an object of its player that can receive one is given to it.
		/// </summary>
		public void ReleasedClickOverSquare(ISquareScript squareScript) {
			if (!_holdingDice)
				return;

			_holdingDice = false;
			_heldDiceImage.gameObject.SetActive(false);

			if (squareScript != null)
				AssignSelectedDiceTo(squareScript.OccupyingObject as CombatObject);
		}

		#endregion
	}
}
