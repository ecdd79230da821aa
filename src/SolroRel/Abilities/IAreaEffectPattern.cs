using System.Collections.Generic;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.DungeonSystem.TileSetup;
using SolroRel.GridSystem;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Abilities {
	/// <summary>
	///   The used for determining the shape of an area effect
	/// </summary>
	public interface IAreaEffectPattern {
		/// <summary>
		///   The name of the area effect, usually based on diagonal or orthogonal. If no specifics, will be the same as the
		///   ability name.
		/// </summary>
		string Name { get; }

		/// <summary>
		///   The point vector array for area effect
		/// </summary>
		List<AreaEffectPoint> Points { get; }
	}
}
