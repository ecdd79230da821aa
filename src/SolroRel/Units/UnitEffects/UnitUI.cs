using SolroRel.UI.UnitUI;

namespace SolroRel.Units.UnitEffects
{
    /// <summary>
    /// The scene's unit UI controllers, as units reach them.
    /// </summary>
    public static class UnitUI
    {
        public static UICardController UICardController { get { return UICardController.Instance; } }
    }
}
