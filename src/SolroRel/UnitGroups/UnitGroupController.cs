using System.Collections.Generic;
using System.Linq;
using SolroRel.Units;

namespace SolroRel.UnitGroups
{
    /// <summary>
    /// Sorts the combat objects in play into unit groups. Each hero and each spawn point is a group of its
    /// own; a player's other units form one group per kind: a squad when a leader (elite or higher) is among
    /// them, else a pack. Insignificant units join a squad of their player whose leader is alive.
    /// </summary>
    public static class UnitGroupController
    {
        /// <summary>
        /// Groups the objects that came into play since the last call; at the first round that is all of them.
        /// </summary>
        public static void CreateNewSpawnUnitGroups()
        {
            List<CombatObject> ungrouped = GetCombatObjectsInPlay().Where(combatObject => combatObject.UnitGroup == null).ToList();

            foreach (CombatObject combatObject in ungrouped.Where(combatObject => combatObject is SpawnPoint || combatObject.Rank == UnitRank.Hero))
                new UnitGroup(combatObject is SpawnPoint ? UnitGroupType.SpawnPoint : UnitGroupType.Hero, new[] { combatObject });

            foreach (var kind in ungrouped.Where(combatObject => combatObject.UnitGroup == null && combatObject.Rank != UnitRank.Insignificant).GroupBy(combatObject => new { combatObject.Player, combatObject.UniqueID }))
                new UnitGroup(kind.Any(combatObject => combatObject.Rank >= UnitRank.Elite) ? UnitGroupType.Squad : UnitGroupType.Pack, kind);

            foreach (var kind in ungrouped.Where(combatObject => combatObject.UnitGroup == null).GroupBy(combatObject => new { combatObject.Player, combatObject.UniqueID }))
            {
                UnitGroup squad = GetUnitGroups().FirstOrDefault(unitGroup => unitGroup.Player == kind.Key.Player && unitGroup.HasLivingLeader);
                if (squad != null)
                    squad.AddMembers(kind);
                else
                    new UnitGroup(UnitGroupType.Pack, kind);
            }
        }

        /// <summary>
        /// The groups with members in play: units' groups first, in the order the units came into play.
        /// </summary>
        public static List<UnitGroup> GetUnitGroups()
        {
            return GetCombatObjectsInPlay().Select(combatObject => combatObject.UnitGroup).Where(unitGroup => unitGroup != null).Distinct().ToList();
        }

        private static IEnumerable<CombatObject> GetCombatObjectsInPlay()
        {
            return UnitController.GetUnits().Cast<CombatObject>()
                .Concat(SpawnPointController.Instance.GetAllSpawnPoints())
                .Where(combatObject => combatObject.IsValidTarget);
        }
    }
}
