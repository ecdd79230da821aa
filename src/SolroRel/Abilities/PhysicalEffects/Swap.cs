/*
 * Exchanges squares between the acting unit and the unit on the first target square. Both units
 * hop over 0.3 seconds, with a smoke puff and a landing sound at each square. Nothing happens if
 * the source is not a unit, if there are no target squares, or if the first square holds no unit.
 */
using SolroRel.Combat;
using SolroRel.Units;
using UnityEngine;
using Selvefen.Animation;
using SolroRel.VFX;
using SolroRel.SFX;

namespace SolroRel.Abilities.PhysicalEffects
{
	public class Swap : PhysicalEffect
	{
		public Swap()
		{
			name = string.Format("Swap");
		}

		public override void Resolve(CombatAction combatAction)
		{
			if (!(combatAction.Source is IUnitScript))
				return;

			IUnitScript self = combatAction.Source as IUnitScript;
			if (combatAction.targetSquares.Length == 0)
				return;

			IUnitScript target = null;
			if (combatAction.targetSquares[0].IsOccupiedByUnit)
				target = combatAction.targetSquares[0].OccupyingObject as IUnitScript;

			if (target == null)
				return;

			ISquareScript selfCurrentSquare = self.CurrentSquare;
			ISquareScript targetCurrentSquare = target.CurrentSquare;

			// Both squares are cleared before either is taken again, so neither Occupy call finds
			// the other unit still in place.
			selfCurrentSquare.ClearOccupation();
			targetCurrentSquare.ClearOccupation();

			targetCurrentSquare.Occupy(self);
			self.SetSquare(targetCurrentSquare);

			selfCurrentSquare.Occupy(target);
			target.SetSquare(selfCurrentSquare);

			float animTime = 0.3f;
			Animate.PositionXZ(self.transform, targetCurrentSquare.WorldPos, animTime);
			// Both units run the same arc at the same time, so they cross mid-air.
			Animate.PositionY(self.transform, 1.5f, 0, animTime, 0, AnimationHelper.BellCurve);
			Animate.PositionXZ(target.transform, selfCurrentSquare.WorldPos, animTime);
			Animate.PositionY(target.transform, 1.5f, 0, animTime, 0, AnimationHelper.BellCurve);

			VFXController.PlayEffectsAt(VFXType.SmokePuffGround, targetCurrentSquare.WorldPos + new Vector3(0f, 0.1f, 0f), animTime);
			AudioController.PlaySoundEffect(SoundEffectID.UnitDropped, targetCurrentSquare.WorldPos, animTime);

			VFXController.PlayEffectsAt(VFXType.SmokePuffGround, selfCurrentSquare.WorldPos + new Vector3(0f, 0.1f, 0f), animTime);
			AudioController.PlaySoundEffect(SoundEffectID.UnitDropped, selfCurrentSquare.WorldPos, animTime);

			// The target list is replaced with both squares, so later steps of this action that
			// read targetSquares see both swapped positions.
			combatAction.targetSquares = new ISquareScript[] { selfCurrentSquare, targetCurrentSquare };
			Debug.Log(string.Format("\tCombat Log: {0} has magically swapped places with {1}!", self.Name, target.Name));
		}
	}
}
