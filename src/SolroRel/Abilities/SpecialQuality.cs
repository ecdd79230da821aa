/*
 * Stores a display name given at construction and exposes it read-only.
 */
namespace SolroRel.Abilities {
	public class SpecialQuality : ISpecialQuality {
		protected string name = "Special Quality";

		public SpecialQuality(string name) {
			this.name = name;
		}

		public string Name => name;
	}
}
