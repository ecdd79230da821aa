/*
 * Moves the acting unit onto the first target square if that square is open. Occupation moves from
 * the old square to the new one, and the unit's square reference is updated before a 0.3-second
 * hop starts, with a ground smoke puff and a landing sound. The action's post-resolve delay is set
 * to the same 0.3 seconds, so the next step waits for the landing.
 */
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;

using Selvefen.Animation;
using SolroRel.VFX;
using SolroRel.SFX;

namespace SolroRel.Abilities.PhysicalEffects
{
	public class Leap : PhysicalEffect
	{
		public Leap()
		{
			name = string.Format("Leap");
		}

		public override void Resolve(CombatAction combatAction)
		{
			if (!(combatAction.Source is IUnitScript))
				return;

			IUnitScript self = combatAction.Source as IUnitScript;

			// Only the first target square is used; any others are ignored.
			ISquareScript targetSquare = combatAction.targetSquares[0];
			Vector3 targetPos = targetSquare.WorldPos;

			if (!targetSquare.IsOpen)
				return;

			Debug.Log(string.Format("{0} is leaping to {1}!", self.Name, targetSquare.GridPoint.ToString()));

			ISquareScript selfCurrentSquare = self.CurrentSquare;
			// The old square is freed before the new one is taken, so the unit never holds two
			// squares at once.
			if (selfCurrentSquare != null)
				selfCurrentSquare.ClearOccupation();

			targetSquare.Occupy(self);
			self.SetSquare(targetSquare);

			float animTime = 0.3f;
			Animate.PositionXZ(self.transform, targetPos, animTime);
			// Runs alongside the horizontal move with a bell curve, so the unit rises and comes
			// back down over the same 0.3 seconds.
			Animate.PositionY(self.transform, 1.5f, 0, animTime, 0, AnimationHelper.BellCurve);

			VFXController.PlayEffectsAt(VFXType.SmokePuffGround, targetPos + new Vector3(0f, 0.1f, 0f), animTime);
			AudioController.PlaySoundEffect(SoundEffectID.UnitDropped, targetPos, animTime);

			combatAction.SetDelayAfterResolve(animTime);
		}
	}
}
