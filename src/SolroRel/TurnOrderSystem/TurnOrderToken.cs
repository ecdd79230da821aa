using SolroRel.UnitGroups;
using UnityEngine;

namespace SolroRel.TurnOrderSystem
{
	/// <summary>
	/// One turn of a round: on it the token's player activates one of their unit groups of the token's
	/// type.
	/// </summary>
	public class TurnOrderToken
	{
		private readonly UnitGroupType _groupType;
		private readonly int _playerIndex;
		private readonly Sprite _icon;

		public TurnOrderToken(UnitGroupType groupType, int playerIndex, Sprite icon)
		{
			_groupType = groupType;
			_playerIndex = playerIndex;
			_icon = icon;
		}

		public UnitGroupType GroupType
		{
			get { return _groupType; }
		}

		public int PlayerIndex
		{
			get { return _playerIndex; }
		}

		public Sprite Icon
		{
			get { return _icon; }
		}

		/// <summary>
		/// The group its player committed to on this token; null until then.
		/// </summary>
		public UnitGroup UnitGroup { get; set; }
	}
}
