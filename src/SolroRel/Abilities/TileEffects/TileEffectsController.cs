namespace SolroRel.Abilities.TileEffects {
	public static class TileEffectsController {
		/// <summary>
		/// Updates the tile effect of every square on the board once; the damage it queues is played
		/// with the round end's combat queue.
		/// </summary>
		public static void UpdateTileEffects() {
			for (int x = 0; DungeonController.GetSquareScript(x, 0) != null; x++) {
				ISquareScript square;
				for (int y = 0; (square = DungeonController.GetSquareScript(x, y)) != null; y++) {
					if (square.CurrentTileEffect != null)
						square.CurrentTileEffect.UpdateEffect(square);
				}
			}
		}
	}
}
