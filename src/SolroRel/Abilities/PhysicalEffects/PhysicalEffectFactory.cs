/*
 * Turns a PhysicalEffectID into a new effect instance. Power is passed as the distance to Push and
 * Pull only; Swap, Leap and Teleport ignore it.
 */
using UnityEngine;

namespace SolroRel.Abilities.PhysicalEffects
{
	public static class PhysicalEffectFactory
	{
		public static IPhysicalEffect CreatePhysicalEffect(PhysicalEffectID physicalEffectID, int power)
		{
			switch (physicalEffectID)
			{
				case PhysicalEffectID.Push:
					return new Push(power);
				case PhysicalEffectID.Pull:
					return new Pull(power);
				case PhysicalEffectID.Swap:
					return new Swap();
				case PhysicalEffectID.Leap:
					return new Leap();
				case PhysicalEffectID.Teleport:
					return new Teleport();
				// Unknown IDs log an error and return null, so the caller gets no effect instead
				// of an exception.
				default:
					Debug.LogError(string.Format("PhyscialEffectFactory.CreatePhysicalEffect ERROR! Could not create Physical Effect for ID: {0}", physicalEffectID));
					return null;
			}
		}
	}
}
