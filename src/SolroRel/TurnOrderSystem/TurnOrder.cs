using System;
using System.Collections.Generic;
using System.Linq;
using SolroRel.UI;
using SolroRel.UnitGroups;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.TurnOrderSystem
{
	/// <summary>
	/// Whose turn it is. In the dice phase the players take turns placing dice; in the activation
	/// phase every unit group in play at the start of the round has a token, and the tokens alternate
	/// between the players, player 0 first, each player's spawn points last. On a token its player
	/// activates a group of the token's type, member by member, until no member is left to activate.
	/// </summary>
	public class TurnOrder : MonoBehaviour
	{
		[Serializable]
		public class TokenIcon
		{
			public UnitGroupType groupType;
			public Sprite sprite;
		}

		private static TurnOrder _instance;

		[SerializeField] private GameObject _indicator;
		[SerializeField] private List<TokenIcon> _tokenIcons = new List<TokenIcon>();
		[SerializeField] private MouseOverZone _tokenPrefab;

		private readonly List<TurnOrderToken> _tokens = new List<TurnOrderToken>();
		private readonly List<GameObject> _tokenImages = new List<GameObject>();
		private int _currentTokenIndex = -1;
		private int _currentPlayerIndex;

		public event TurnOrderChanged OnTurnOrderChanged;

		#region Properties

		public static TurnOrder Instance
		{
			get { return _instance; }
		}

		public static int CurrentPlayerIndex
		{
			get { return _instance._currentPlayerIndex; }
		}

		public static UnitGroupType CurrentTokenType
		{
			get { return _instance.CurrentToken.GroupType; }
		}

		public static bool ValidTurn
		{
			get { return _instance.CurrentToken != null; }
		}

		/// <summary>
		/// Spawn point tokens are played by the AI whoever owns them.
		/// </summary>
		public static bool IsAITurn
		{
			get
			{
				return GameController.Instance.Players[CurrentPlayerIndex].Type == PlayerType.AI
					|| (ValidTurn && CurrentTokenType == UnitGroupType.SpawnPoint);
			}
		}

		public static bool IsHumanTurn
		{
			get { return !IsAITurn; }
		}

		private TurnOrderToken CurrentToken
		{
			get { return _currentTokenIndex >= 0 && _currentTokenIndex < _tokens.Count ? _tokens[_currentTokenIndex] : null; }
		}

		#endregion

		private void Awake()
		{
			_instance = this;
		}

		private void OnDestroy()
		{
			if (_instance == this)
				_instance = null;
		}

		#region Round

		public void SetupTokensForNewRound()
		{
			_tokens.Clear();
			_currentTokenIndex = -1;

			List<UnitGroup> unitGroups = UnitGroupController.GetUnitGroups();
			List<TurnOrderToken>[] playerTokens = GameController.Instance.Players
				.Select(player => unitGroups
					.Where(unitGroup => unitGroup.Player == player && unitGroup.NonActivatedMemberCount > 0)
					.OrderBy(unitGroup => unitGroup.Type == UnitGroupType.SpawnPoint)
					.Select(unitGroup => new TurnOrderToken(unitGroup.Type, player.PlayerIndex, GetIcon(unitGroup.Type)))
					.ToList())
				.ToArray();

			for (int i = 0; i < playerTokens.Max(tokens => tokens.Count); i++) {
				foreach (List<TurnOrderToken> tokens in playerTokens) {
					if (i < tokens.Count)
						_tokens.Add(tokens[i]);
				}
			}

			ShowTokens();
			TurnOrderHasChanged();
		}

		/// <summary>
		/// One icon per token in round order; pointing at one shows its tooltip.
		/// </summary>
		private void ShowTokens()
		{
			foreach (GameObject image in _tokenImages)
				Destroy(image);
			_tokenImages.Clear();

			for (int i = 0; i < _tokens.Count; i++) {
				TurnOrderToken token = _tokens[i];
				MouseOverZone icon = Instantiate(_tokenPrefab);
				icon.transform.SetParent(transform, false);
				icon.name = "Token " + (i + 1);
				icon.GetComponent<Image>().sprite = token.Icon;
				icon.OnMouseOver += mouseOver => {
					if (mouseOver)
						Tooltips.ShowTooltip(token, icon.transform.position);
					else
						Tooltips.Clear();
				};
				_tokenImages.Add(icon.gameObject);
			}
		}

		public void StartDiceAssignmentPhase()
		{
			_currentTokenIndex = -1;
			_indicator.SetActive(true);
			SetCurrentPlayer(0);
		}

		/// <summary>
		/// Hands the turn to the player, as the dice phase goes from player to player.
		/// </summary>
		public void SetCurrentPlayer(int playerIndex)
		{
			_currentPlayerIndex = playerIndex;
			TurnOrderHasChanged();
		}

		public void HideIndicator()
		{
			_indicator.SetActive(false);
		}

		#endregion

		#region Activation

		public void StartUnitActivationPhase()
		{
			_currentTokenIndex = -1;
			_indicator.SetActive(true);
			MoveToNextToken();
		}

		/// <summary>
		/// Called after each activation: the turn stays while the token's group has members left to
		/// activate, else it moves on to the next token that its player can still play.
		/// </summary>
		public void CheckForNewTurn()
		{
			TurnOrderToken token = CurrentToken;
			if (token != null && token.UnitGroup != null && token.UnitGroup.NonActivatedMemberCount > 0)
				return;

			MoveToNextToken();
		}

		/// <summary>
		/// The first group committed to on a token has its turn: a squad is rallied.
		/// </summary>
		public void CommittedToActivation(UnitGroup unitGroup)
		{
			if (CurrentToken.UnitGroup == null)
				unitGroup.Rally();
			CurrentToken.UnitGroup = unitGroup;
			TurnOrderHasChanged();
		}

		private void MoveToNextToken()
		{
			do {
				_currentTokenIndex++;
			} while (CurrentToken != null && !CanBePlayed(CurrentToken));

			if (CurrentToken != null)
				_currentPlayerIndex = CurrentToken.PlayerIndex;
			else
				HideIndicator();

			TurnOrderHasChanged();
		}

		/// <summary>
		/// A token can be played while its player has a group of its type with members left to activate.
		/// </summary>
		private static bool CanBePlayed(TurnOrderToken token)
		{
			return UnitGroupController.GetUnitGroups().Any(unitGroup => unitGroup.Player.PlayerIndex == token.PlayerIndex
				&& unitGroup.Type == token.GroupType
				&& unitGroup.NonActivatedMemberCount > 0);
		}

		#endregion

		private Sprite GetIcon(UnitGroupType groupType)
		{
			TokenIcon tokenIcon = _tokenIcons.Find(icon => icon.groupType == groupType);
			return tokenIcon != null ? tokenIcon.sprite : null;
		}

		private void TurnOrderHasChanged()
		{
			if (OnTurnOrderChanged != null)
				OnTurnOrderChanged();
		}
	}
}
