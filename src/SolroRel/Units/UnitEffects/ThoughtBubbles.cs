using SolroRel.UI;

namespace SolroRel.Units.UnitEffects
{
    /// <summary>
    /// The scene's thought bubble controller, as units reach it.
    /// </summary>
    public static class ThoughtBubbles
    {
        public static ThoughtBubbleController ThoughtBubbleController { get { return ThoughtBubbleController.Instance; } }
    }
}
