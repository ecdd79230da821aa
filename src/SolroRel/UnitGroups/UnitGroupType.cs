namespace SolroRel.UnitGroups
{
    /// <summary>
    /// Squads have a leader, packs do not; heroes and spawn points activate as groups of their own.
    /// </summary>
    public enum UnitGroupType
    {
        Hero,
        Squad,
        Pack,
        SpawnPoint
    }
}
