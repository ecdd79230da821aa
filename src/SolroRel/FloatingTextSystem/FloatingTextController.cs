/// <summary>
/// Shows short texts over units as text prompts.
/// </summary>

using SolroRel.Units;
using UnityEngine;

namespace SolroRel.FloatingTextSystem
{
    public static class FloatingTextController
    {
        private static readonly Vector3 _textOffset = new Vector3(0f, 2f, 0f);

        /// <summary>
        /// Places the prompt at the screen point above the unit; without a camera or a
        /// TextPromptController in the scene there is nowhere to show it.
        /// </summary>
        public static void CreateGenericText(string text, UnitScript unit)
        {
            if (Camera.main == null || Object.FindObjectOfType<TextPromptController>() == null)
                return;

            Vector3 screenPos = Camera.main.WorldToScreenPoint(unit.transform.position + _textOffset);
            TextPromptController.CreateTextPrompt(text, screenPos, 0f);
        }
    }
}
