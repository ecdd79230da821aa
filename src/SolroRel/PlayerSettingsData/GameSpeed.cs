/*
 * Lists the game speeds a setting can take: Normal or Slow.
 */
namespace SolroRel.PlayerSettingsData {
    public enum GameSpeed {
        Normal,
        Slow
    }
}
