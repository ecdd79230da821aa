/*
 * Keeps the enemy summary taken from its spawn data. When resolved, it plays spawner effects, has
 * the unit controller spawn that enemy on a square, and flags the new unit's spawn sound to play.
 */
using CharacterData.Effects;
using CharacterData.Enemy;
using SolroRel.SFX;
using SolroRel.Units;
using SolroRel.VFX;

namespace SolroRel.Abilities {
	public class SpawnEffectAction : ISpawnEffectAction {
		private readonly IEnemySummaryData _monsterSummaryData;

		public SpawnEffectAction(SpawnEffectData spawnEffectData) {
			_monsterSummaryData = spawnEffectData.MonsterSummaryData;
		}

		public IEnemySummaryData MonsterSummaryData {
			get {
				return _monsterSummaryData;
			}
		}

		/// <summary>
		/// The enemy joins the source's side on the first open square; with none open, nothing
		/// spawns.
		/// </summary>
		public void Resolve(ICombatObject source, ISquareScript[] squares) {
			foreach (ISquareScript square in squares) {
				// Null entries and closed squares are skipped, so the array's order decides which
				// square is used.
				if (square == null || !square.IsOpen)
					continue;

				VFXController.CreateSpawnerEffects(source, square);
				UnitController.Instance.SpawnEnemy(_monsterSummaryData, source.Allegiance, square).GetComponentInChildren<CharacterSoundScript>().SetPlayOnSpawnSoundFlag(true);
				// Returning after the first spawn means at most one enemy appears per call.
				return;
			}
		}
	}
}
