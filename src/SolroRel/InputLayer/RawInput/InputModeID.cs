/*
 * Names the two input modes; GamepadMode registers itself as Gamepad.
 */
namespace SolroRel.InputLayer.RawInput
{
	public enum InputModeID
	{
		MouseAndKeyboard,
		Gamepad
	}
}
