using System.Collections.ObjectModel;
using CharacterData.Enemy;

namespace CharacterData.Spawner {
	/// <summary>
	/// The interface for the enemy table
	/// </summary>
	public interface IEnemyTable {
		/// <summary>
		/// EnemyTableCategory is a Flags enum, so a table can be in both categories (value 3).
		/// </summary>
		EnemyTableCategory Category { get; }
		ReadOnlyCollection<EnemySummaryData> Enemies { get; }
		string Name { get; }
	}
}
