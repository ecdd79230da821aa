/*
 * Contract for a selectable UI element that also handles cancel events: it exposes a CancelEvent
 * callback, disabled-highlight sprite, color and trigger settings, and one auto-navigation switch
 * per direction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


namespace Rewired.UI.ControlMapper {
	/// <summary>
	/// Custom Selectable 
	/// </summary>

	public interface ICustomSelectable : ICancelHandler {
		event UnityAction CancelEvent;
		Sprite disabledHighlightedSprite { get; set; }
		Color disabledHighlightedColor { get; set; }
		string disabledHighlightedTrigger { get; set; }
		bool autoNavUp { get; set; }
		bool autoNavDown { get; set; }
		bool autoNavLeft { get; set; }
		bool autoNavRight { get; set; }
	}
}
