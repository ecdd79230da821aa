using System;
using UnityEngine;


namespace CharacterData.AreaEffect
{
	/// <summary>
	/// Defines a tile of location data and damage amount for an area effect.
	/// </summary>
	[Serializable]
	public struct AreaEffectTileData
	{
		/// <summary>
		/// Stored as shorts, so coordinates and damage range from -32768 to 32767.
		/// </summary>
		[SerializeField]
		private short _damageModifier;

		[SerializeField]
		private short _x;

		[SerializeField]
		private short _y;


		/// <summary>
		/// Creates a new instance of the <see cref="AreaEffectTileData"/>.
		/// </summary>
		/// <param name="x">The X coordinate of the tile on the board.</param>
		/// <param name="y">The Y coordinate of the tile on the board.</param>
		/// <param name="damageModifier">The amount of damage dealt to the tile.</param>
		public AreaEffectTileData(short x, short y, short damageModifier = 0)
		{
			_x = x;
			_y = y;
			_damageModifier = damageModifier;
		}


		public short DamageModifier
		{
			get { return _damageModifier; }
		}

		public Vector2 LocalTileLocation
		{
			// Builds a new vector each call; changing it leaves the tile untouched.
			get { return new Vector2(_x, _y); }
		}


		/// <summary>
		/// Changes the damage modifier for the given tile.
		/// </summary>
		/// <param name="damageModifier">The new damage amount the tile will take.</param>
		public void ChangeDamageModifier(short damageModifier)
		{
			// The struct is a value type, so this changes only the copy it is called on, not a
			// tile stored in a list.
			_damageModifier = damageModifier;
		}
	}
}
