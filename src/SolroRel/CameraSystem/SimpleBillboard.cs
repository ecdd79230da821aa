/*
 * Matches this object's rotation to the main camera by listening to
 * SimpleCameraControls.OnCameraMoved while enabled, and forces a camera update on enable so the
 * first alignment happens on the controller's next Update.
 */
namespace SolroRel.CameraSystem
{
	using UnityEngine;
	
	public class SimpleBillboard : MonoBehaviour
	{
		[SerializeField]
		bool _lockRotationX;
		Vector3 _startingEulerAngles = new Vector3();

		// MONOBEHAVIOUR FUNCS //
		void OnEnable()
		{
			// The local X angle recorded here is put back after each rotation copy when
			// _lockRotationX is set, so the object keeps its own tilt.
			_startingEulerAngles = transform.localEulerAngles;
			SimpleCameraControls.OnCameraMoved += UpdateBillboard;
			SimpleCameraControls.ForceCameraUpdate();
		}

		void OnDisable()
		{
			SimpleCameraControls.OnCameraMoved -= UpdateBillboard;
		}

		// PUBLIC FUNCS //
		public void UpdateBillboard(Transform camera)
		{
			transform.rotation = camera.rotation;
			if(_lockRotationX)
			{
				Vector3 angles = transform.localEulerAngles;
				angles.x = _startingEulerAngles.x;
				transform.localEulerAngles = angles;
			}
		}
	}
}
