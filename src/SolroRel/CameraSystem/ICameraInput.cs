namespace SolroRel.CameraSystem
{
	using UnityEngine;

	/// <summary>
	/// The camera's share of the player's input, handed on by the InputController.
	/// </summary>
	public interface ICameraInput
	{
		void MouseDragPressed();
		void MouseDragReleased();
		void MouseRotatePressed();
		void MouseRotateReleased();
		void MouseScroll(float mouseWheelAxis);
		void GamepadCameraRotate(Vector2 rotationAxis);
		void GamepadCameraMove(Vector2 moveAxis);
		void GamepadZoomToggle();
	}
}
