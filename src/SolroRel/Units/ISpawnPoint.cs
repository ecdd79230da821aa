/*
 * A combat object on the board that also supplies a spawner portrait sprite.
 */
using UnityEngine;

namespace SolroRel.Units
{
    public interface ISpawnPoint : ICombatObject
    {
        Sprite SpawnerPortrait { get; }
    }
}
