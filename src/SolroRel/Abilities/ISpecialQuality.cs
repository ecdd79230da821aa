/*
 * Minimal contract for a special quality, holding only a name.
 */
namespace SolroRel.Abilities {
	public interface ISpecialQuality {
		string Name { get; }
	}
}
