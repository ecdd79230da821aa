/*
 * Places the acting unit on the first target square at once, if that square is open. Occupation
 * moves, the position is set directly rather than animated, and a smoke puff plays at both the
 * start and the end. The action still waits 0.3 seconds after resolving.
 */
using UnityEngine;

using SolroRel.Combat;
using SolroRel.Units;
using Selvefen.Animation;
using SolroRel.VFX;

namespace SolroRel.Abilities.PhysicalEffects
{
	public class Teleport : PhysicalEffect
	{
		public Teleport()
		{
			name = string.Format("Teleport");
		}

		public override void Resolve(CombatAction combatAction)
		{
			if (!(combatAction.Source is IUnitScript))
				return;

			IUnitScript self = combatAction.Source as IUnitScript;

			// With no target squares, a warning is logged and nothing moves.
			if (combatAction.targetSquares.Length <= 0)
			{
				Debug.LogWarning(string.Format("Warning! Cannot teleport because there are no target squares!"));
				return;
			}

			ISquareScript targetSquare = combatAction.targetSquares[0];
			Vector3 targetPos = targetSquare.WorldPos;

			if (!targetSquare.IsOpen)
				return;

			Debug.Log(string.Format("{0} is teleporting to {1}!", self.Name, targetSquare.GridPoint.ToString()));

			ISquareScript selfCurrentSquare = self.CurrentSquare;
			Vector3 startTeleportPos = selfCurrentSquare.WorldPos;
			if (selfCurrentSquare != null)
				selfCurrentSquare.ClearOccupation();

			targetSquare.Occupy(self);
			self.SetSquare(targetSquare);

			float animTime = 0.3f;
			// The position snaps at once; animTime serves only as the post-resolve delay.
			self.SetPosition(self.CurrentSquare.WorldPos);

			VFXController.PlayEffectsAt(VFXType.SmokePuffGround, startTeleportPos + new Vector3(0f, 0.1f, 0f), 0);
			VFXController.PlayEffectsAt(VFXType.SmokePuffGround, targetPos + new Vector3(0f, 0.1f, 0f), 0);

			combatAction.SetDelayAfterResolve(animTime);
		}
	}
}
