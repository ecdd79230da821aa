/*
 * Pushes a preset pivot position, Y-axis rotation and zoom onto the SimpleCameraControls instance,
 * either on Start when _triggerOnStart is set or whenever SetCameraValues is called. Each of the
 * three values is applied only when its own flag is set, and _animateToTargetValues is passed
 * unchanged to every setter.
 */
namespace SolroRel.CameraSystem
{
	using UnityEngine;
	public class CameraPositionHelper : MonoBehaviour
	{
		[SerializeField]
		[Header("Behaviour")]
		bool _triggerOnStart;
		[SerializeField]
		bool _animateToTargetValues;
		[SerializeField]
		bool _setCameraPosition = true;
		[SerializeField]
		bool _setCameraZoom = true;
		[SerializeField]
		bool _setCameraRotation = true;
		
		[SerializeField]
		[Header("Target Values")]
		[Tooltip("The position on the grid that the camera pivot will be placed. The camera faces towards the pivot.")]
		GridPoint _cameraGridPosition = new GridPoint(0, 0);
		[SerializeField]
		[Tooltip("Lower value to zoom in, raise value to zoom out.")]
		[Range(15, 35)]
		float _cameraZoom = 25f;
		[SerializeField]
		[Tooltip("Determines what the Y axis angle will be.")]
		[Range(0, 360)]
		float _cameraRotationAxisY = 330;

		// MONOBEHAVIOUR FUNCS //
		void Awake()
		{
			useGUILayout = false;
		}

		void Start()
		{
			if (_triggerOnStart)
			{
				SetCameraValues();
			}
		}

		// PUBLIC FUNCS //
		public void SetCameraValues()
		{
			// Returns without doing anything when no camera controller instance is registered.
			if (!SimpleCameraControls.Instance)
			{
				return;
			}
			if(_setCameraPosition)
			{
				// The grid point's y becomes world Z, with height 0; for example grid point (4, 7)
				// targets (4, 0, 7), and the controller then keeps its own pivot height.
				SimpleCameraControls.Instance.SetCameraPosition(new Vector3(_cameraGridPosition.x, 0f, _cameraGridPosition.y), _animateToTargetValues);
			}
			if(_setCameraRotation)
			{
				SimpleCameraControls.Instance.SetCameraYAxisRotation(_cameraRotationAxisY, _animateToTargetValues);
			}
			if(_setCameraZoom) 
			{
				SimpleCameraControls.Instance.SetCameraZoom(_cameraZoom, _animateToTargetValues);
			}
		}
	}
}
