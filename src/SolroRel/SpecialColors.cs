/*
 * Central palette of fixed colors for teams, general UI and movement zones, plus a lookup from
 * allegiance to team color. Each property builds a new Color on every read.
 */
using UnityEngine;

namespace SolroRel {
    public static class SpecialColors {

        // Team Colors
        public static Color HeroBlue => new Color(0.0f, 0.333f, 1.0f, 1.0f);
        public static Color ConsulRed => new Color(1.0f, 0.0f, 0.0f, 1.0f);
        public static Color NeutralYellow => new Color(1.0f, 1.0f, 0.0f, 1.0f);

        // General UI Colors
        public static Color Yellow => new Color(1.0f, 178 / 255f, 40 / 255f, 1.0f);
        public static Color Red => Color.red;
        public static Color Blue => Color.blue;
        public static Color Green => Color.green;
        /// <summary>
        /// The f suffix makes these float divisions: 128 / 255f is about 0.502, while 128 / 255
        /// would be integer 0.
        /// </summary>
        public static Color Purple => new Color(128 / 255f, 0.0f, 1.0f, 1.0f);

        //colors for engagement ranges
        public static Color MovementZone => new Color(1.0f, 1.0f, 1.0f, 1.0f);

        /// <summary>
        /// Heroes map to blue and Consul to red; every other allegiance falls through to yellow.
        /// </summary>
        public static Color GetAllegianceColor(Allegiance allegiance) {
            switch (allegiance) {
                case Allegiance.Heroes:
                    return HeroBlue;
                case Allegiance.Consul:
                    return ConsulRed;
                default:
                    return NeutralYellow;
            }
        }
    }

}
