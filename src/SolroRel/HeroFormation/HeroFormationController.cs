using System.Collections.Generic;
using SolroRel.GameStates;
using SolroRel.SFX;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.HeroFormation
{
	/// <summary>
	/// Lets a human player rearrange the heroes on the hero token squares: a hero is picked up from its
	/// square and dropped on another token square, swapping places with a hero standing there. Drops
	/// anywhere else are refused and the hero goes back.
	/// </summary>
	public class HeroFormationController : MonoBehaviour
	{
		[SerializeField]
		private GameObject _confirmButton;

		private HeroFormationSetup _heroFormationSetup;
		private readonly List<GridPoint> _tokenPositions = new List<GridPoint>();
		private ISquareScript _mouseOverSquare;
		private UnitScript _draggedUnit;

		public bool DraggingUnit
		{
			get { return _draggedUnit != null; }
		}

		public void Setup(HeroFormationSetup heroFormationSetup, GridPoint[] tokenPositions)
		{
			_heroFormationSetup = heroFormationSetup;
			_tokenPositions.Clear();
			_tokenPositions.AddRange(tokenPositions);
			_confirmButton.SetActive(true);
		}

		public void End()
		{
			if (DraggingUnit)
				Release();

			_tokenPositions.Clear();
			_mouseOverSquare = null;
			_confirmButton.SetActive(false);
		}

		/// <summary>
		/// The scene's confirm button, shown while the formation is set up.
		/// </summary>
		public void ConfirmFormation()
		{
			_heroFormationSetup.ConfirmHeroFormation();
		}

		/// <summary>
		/// A dragged hero is shown over the square under the pointer.
		/// </summary>
		public void MouseEnteredNewSquare(ISquareScript squareScript)
		{
			_mouseOverSquare = squareScript;

			if (DraggingUnit && squareScript != null)
				_draggedUnit.SetGraphicsPosition(squareScript.WorldPos, 0f);
		}

		public void MousePrimaryPressed()
		{
			PickUp(_mouseOverSquare);
		}

		public void MousePrimaryReleased()
		{
			Drop(_mouseOverSquare);
		}

		public void GamepadConfirmPressed()
		{
			if (DraggingUnit)
				Drop(_mouseOverSquare);
			else
				PickUp(_mouseOverSquare);
		}

		public void GamepadCancelPressed()
		{
			if (DraggingUnit)
				Release();
		}

		private bool IsTokenSquare(ISquareScript squareScript)
		{
			return squareScript != null && _tokenPositions.Contains(squareScript.GridPoint);
		}

		private void PickUp(ISquareScript squareScript)
		{
			UnitScript hero = IsTokenSquare(squareScript) ? squareScript.OccupyingObject as UnitScript : null;
			if (DraggingUnit || hero == null || hero.Allegiance != Allegiance.Heroes)
				return;

			_draggedUnit = hero;
			_draggedUnit.PickedUp(true);
		}

		private void Drop(ISquareScript squareScript)
		{
			if (!DraggingUnit)
				return;

			if (IsTokenSquare(squareScript) && squareScript != _draggedUnit.CurrentSquare)
			{
				ISquareScript origin = _draggedUnit.CurrentSquare;
				UnitScript other = squareScript.OccupyingObject as UnitScript;

				origin.ClearOccupation();
				squareScript.ClearOccupation();

				Place(_draggedUnit, squareScript);
				if (other != null)
					Place(other, origin);

				AudioController.PlaySoundEffect(SoundEffectID.UnitDropped, squareScript.WorldPos);
			}

			Release();
		}

		private static void Place(UnitScript unit, ISquareScript squareScript)
		{
			squareScript.Occupy(unit);
			unit.SetSquare(squareScript);
			unit.SetPosition(squareScript.WorldPos);
		}

		private void Release()
		{
			_draggedUnit.ResetGraphicsPosition();
			_draggedUnit.Dropped(true);
			_draggedUnit = null;
		}
	}
}
