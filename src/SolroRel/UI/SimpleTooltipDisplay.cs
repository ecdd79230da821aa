/// <summary>
/// A simple component that allows for the showing and removing of a tooltip with a customized
/// string of text. Also can be linked to events.
/// </summary>

using UnityEngine;
using UnityEngine.EventSystems;

namespace SolroRel.UI
{
    /// <summary>
    /// Shows a fixed text tooltip while the pointer is over this UI element.
    /// </summary>
    public class SimpleTooltipDisplay : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField, Header("Tooltip Text")]
        private string _tooltipText = "(Set Tooltip Text)";

        private bool _mouseOver;

        private void Awake()
        {
            useGUILayout = false;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // The flag pairs each enter with one exit, so duplicate events do not spawn or clear
            // twice.
            if (_mouseOver)
                return;

            _mouseOver = true;
            Tooltips.ShowTooltip(_tooltipText);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!_mouseOver)
                return;

            _mouseOver = false;
            // Clears every tooltip, not just the one this element created.
            Tooltips.Clear();
        }
    }
}
