using UnityEngine;

namespace SolroRel.Abilities.TileEffects {
	/// <summary>
	/// An effect lying on a board square.
	/// </summary>
	public interface ITileEffect {
		string Name { get; }
		string Description { get; }
		Sprite Sprite { get; }

		/// <summary>
		/// Called once a round for the square the effect lies on.
		/// </summary>
		void UpdateEffect(ISquareScript square);
	}
}
