using System.Linq;
using UnityEngine;
using SolroRel.Combat;
using SolroRel.Units;

namespace SolroRel.Abilities.PhysicalEffects
{
	/// <summary>
	/// A physical effect is about a combat object repositions or changes direction. Push, pull, spin, swap,
	/// teleport, jump, slow, etc. I define pulling as to move another object toward one's self, where pushing
	/// is for moving another object away from one's self.
	/// </summary>
    public abstract class PhysicalEffect : IPhysicalEffect
    {
		protected string name = "Physical Effect";

		protected PhysicalEffect()
		{
			;
		}

		public string Name { get { return name; } }

		/// <summary>
		/// Applies the effect for one combat action. Subclasses set name in their constructor, and
		/// they may set a delay after resolving.
		/// </summary>
		public abstract void Resolve(CombatAction combatAction);
	}
}
