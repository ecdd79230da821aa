/*
 * Area-effect shape stored as a read-only collection of per-tile entries.
 */
using System.Collections.ObjectModel;

namespace CharacterData.AreaEffect {
	public interface IAreaEffectData {
		ReadOnlyCollection<AreaEffectTileData> TileData { get; }
	}
}
