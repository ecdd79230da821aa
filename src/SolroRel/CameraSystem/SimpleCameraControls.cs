/*
 * Runs a pivot-based camera: mouse drag pans the pivot over the ground plane, mouse rotate changes
 * pitch and yaw, the wheel and gamepad toggle change the main camera's field of view, and the
 * pivot can glide after a transform or a fixed point. The ICameraInput methods only set flags or
 * apply immediate changes, and Update then handles drag, rotation, follow and zoom animation in
 * that order. Changes go through SetPosition, SetRotationAngles or SetFOV, which clamp and set
 * _cameraChangedPosition, so OnCameraMoved fires at most once per frame. The last instance to wake
 * is exposed statically.
 */
namespace SolroRel.CameraSystem
{
	using Easing;
	using GridSystem;
	using UnityEngine;

	public class SimpleCameraControls : MonoBehaviour, ICameraInput
	{
		/// <summary>
		/// Pitch is shifted by this before wrapping and clamping, so the allowed 40..90 maps to an
		/// actual local X angle of -10..40 degrees.
		/// </summary>
		const float CAM_TILT_OFFSET = 50f;
		const float CAM_TILT_MIN = 40f;
		const float CAM_TILT_MAX = 90f;
		const float ZOOM_ANIM_DURATION = .3f;
		const float ZOOM_MIN = 15f;
		const float ZOOM_MAX = 35f;
		const float ZOOM_DEFAULT = 25f;
		const float MOUSE_WHEEL_THRESHOLD = 0.05f;
		/// <summary>
		/// Set in Awake and cleared in OnDestroy; the static methods return early while it is null.
		/// </summary>
		static SimpleCameraControls _instance;
		Camera _mainCamera;
		EaseDelegate _cubicEaseOut;
		/// <summary>
		/// Dirty flag set by every setter and by ForceCameraUpdate, consumed once per frame by
		/// CameraMovedEvent.
		/// </summary>
		bool _cameraChangedPosition;
		/// <summary>
		/// Static, so it survives a new instance, but Awake resets it to false.
		/// </summary>
		static bool _pauseFollow;

		[Header("Camera Pivot")]
		public Transform cameraPivot;
		Transform followTarget;
		/// <summary>
		/// True when following followPos rather than a transform; the two follow modes exclude each
		/// other, as each setter clears the other.
		/// </summary>
		bool followingPos;
		Vector3 followPos = new Vector3();
		/// Mouse controls
		bool _draggingCamera;
		bool _mouseCameraDrag;
		bool _rotatingCamera;
		bool _mouseCameraRotate;
		Vector3 _lastMousePos = new Vector3();
		Vector3 _mouseDragStart = new Vector3();
		Vector3 _cameraDragStart = new Vector3();
		Vector3 _startMousePos = new Vector3();
		Vector3 _startPivotAngles = new Vector3();
		float _zoomAnimationCounter;
		float _targetZoom = ZOOM_DEFAULT;
		float _startingZoom = ZOOM_DEFAULT;
		int _toggleZoomIndex;
		/// <summary>
		/// GamepadZoomToggle steps backwards through this from index 0, so the sequence is 35, 25,
		/// 15, then 35 again.
		/// </summary>
		readonly float[] _toggleZoomLevels = new float[] { ZOOM_MIN, ZOOM_DEFAULT, ZOOM_MAX };
		#region Camera Bounds
		/// <summary>
		/// Placeholder bounds, replaced in Start by CalculatePlayableArea; SetPosition clamps the
		/// pivot's X and Z to them.
		/// </summary>
		static float _cameraPosMinX;
		static float _cameraPosMaxX = 20f;
		static float _cameraPosMinZ = 3f;
		static float _cameraPosMaxZ = 12f;
		#endregion //Camera Bounds__
		// EVENTS //
		public static event CameraMoved OnCameraMoved;
		// PROPERTIES //
		public static SimpleCameraControls Instance { get { return _instance; } }
		public static ICameraInput CameraInput { get { return _instance; } }
		public static bool PauseFollow 
		{ 
			get
			{
				return _pauseFollow;
			} 
			set
			{
				_pauseFollow = value;
			} 
		}

		// MONOBEHAVIOUR FUNCS //
		void Awake()
		{
			useGUILayout = false;
			_instance = this;
			_cubicEaseOut = Ease.GetDelegate(EaseEquation.Cubic, EaseType.EaseOut);
			// Zoom reads and writes this camera's fieldOfView, and OnCameraMoved passes its
			// transform.
			_mainCamera = Camera.main;
			PauseFollow = false;
		}

		void Start()
		{
			// Bounds are computed from GameController.Instance's loaded grid before the first
			// camera event goes out.
			CalculatePlayableArea();
			ForceCameraUpdate();
		}

		void CalculatePlayableArea()
		{
			// Starting values assume grid coordinates within 0..100; if no square qualifies, the
			// mins stay 100 and the maxes 0.
			int minX = 100;
			int maxX = 0;
			int minY = 100;
			int maxY = 0;
			SquaresGridData data = GameController.Instance.LoadedTileData.GridData;
			for (int i = 0; i < data.LengthX; i++)
			{
				for (int j = 0; j < data.LengthY; j++)
				{
					ISquare square = data.GetSquare(i, j);
					// Only squares of type Empty widen the playable area; null entries are
					// skipped.
					if(square == null || square.Type != SquareType.Empty)
					{
						continue;
					}
					if(square.GridPoint.x < minX)
					{
						minX = square.GridPoint.x;
					}
					if(square.GridPoint.x > maxX)
					{
						maxX = square.GridPoint.x;
					}
					if (square.GridPoint.y < minY)
					{
						minY = square.GridPoint.y;
					}
					if (square.GridPoint.y > maxY)
					{
						maxY = square.GridPoint.y;
					}
				}
			}
			// Grid y maps onto world Z, matching CameraPositionHelper's conversion.
			_cameraPosMinX = minX;
			_cameraPosMaxX = maxX;
			_cameraPosMinZ = minY;
			_cameraPosMaxZ = maxY;
		}

		void Update()
		{
			// Drag runs before follow so FollowMyTarget sees _draggingCamera and drops the follow
			// in the same frame a drag starts; zoom runs before the event so its change is
			// reported this frame.
			UpdateMouseCameraDrag();
			UpdateMouseTiltAndRotation();
			if (followTarget || followingPos)
			{
				FollowMyTarget();
			}
			AnimateCameraZoom();
			if (_cameraChangedPosition)
			{
				CameraMovedEvent();
			}
		}

		void CameraMovedEvent()
		{
			_cameraChangedPosition = false;
			if (OnCameraMoved != null)
			{
				OnCameraMoved(_mainCamera.transform);
			}
		}

		void UpdateMouseCameraDrag()
		{
			// The first held frame only records mouse and pivot start points; later frames offset
			// from those starts instead of adding per-frame deltas.
			if (_mouseCameraDrag && !_draggingCamera)
			{
				_draggingCamera = true;
				_lastMousePos = Input.mousePosition;
				_mouseDragStart = Input.mousePosition;
				_cameraDragStart = cameraPivot.position;
			}
			else if (_mouseCameraDrag && _draggingCamera)
			{
				var mousePos = Input.mousePosition;
				if (mousePos == _lastMousePos)
				{
					return;
				}
				_lastMousePos = Input.mousePosition;
				// Movement is measured from the drag start, rotated by the pivot's yaw and scaled
				// by -0.01; for example 100 pixels right at yaw 0 puts the pivot 1 unit toward -X
				// from where the drag began.
				var mouseMovement = (Vector2)(mousePos - _mouseDragStart);
				mouseMovement = RotateVector(mouseMovement, cameraPivot.eulerAngles.y);
				var target = new Vector3
				{
					x = mouseMovement.x * -.01f,
					z = mouseMovement.y * -.01f,
				} + _cameraDragStart;
				SetPosition(target);
			}
			else
			{
				_draggingCamera = false;
			}
		}

		void SetPosition(Vector3 targetPosition)
		{
			if (cameraPivot == null)
			{
				return;
			}
			_cameraChangedPosition = true;
			// The pivot's current height is always kept, so any y passed in is ignored.
			targetPosition.y = cameraPivot.position.y;
			targetPosition.x = Mathf.Clamp(targetPosition.x, _cameraPosMinX, _cameraPosMaxX);
			targetPosition.z = Mathf.Clamp(targetPosition.z, _cameraPosMinZ, _cameraPosMaxZ);
			cameraPivot.position = targetPosition;
		}

		void UpdateMouseTiltAndRotation()
		{
			if (_mouseCameraRotate && !_rotatingCamera)
			{
				_rotatingCamera = true;
				_lastMousePos = Input.mousePosition;
				_startMousePos = Input.mousePosition;
				_startPivotAngles = cameraPivot.localEulerAngles;
			}
			else if (_mouseCameraRotate && _rotatingCamera)
			{
				var mousePos = Input.mousePosition;
				if (mousePos == _lastMousePos)
				{
					return;
				}
				_lastMousePos = Input.mousePosition;
				// Yaw moves 0.2 degrees per horizontal pixel, and pitch moves the opposite way per
				// vertical pixel; for example 50 pixels up takes 10 degrees off the starting
				// pitch.
				var mouseMovement = mousePos - _startMousePos;
				var target = new Vector3
				{
					y = mouseMovement.x * 0.2f,
					x = mouseMovement.y * -0.2f,
				} + _startPivotAngles;
				SetRotationAngles(target);
			}
			else
			{
				_rotatingCamera = false;
			}
		}

		void SetRotationAngles(Vector3 targetAngles)
		{
			_cameraChangedPosition = true;
			// localEulerAngles gives 0..360, so offsetting and wrapping puts angles near zero in
			// one range: 350 becomes 40 (stored as -10), 30 becomes 80, and 60 becomes 110,
			// clamped to 90 and stored as 40.
			var pitch = targetAngles.x + CAM_TILT_OFFSET;
			pitch %= 360f;
			if (pitch < 0)
			{
				pitch += 360f;
			}
			bool pitchClamped = false;
			if (pitch < CAM_TILT_MIN || pitch > CAM_TILT_MAX)
			{
				pitch = Mathf.Clamp(pitch, CAM_TILT_MIN, CAM_TILT_MAX);
				pitchClamped = true;
			}
			pitch -= CAM_TILT_OFFSET;
			targetAngles.x = pitch;
			// On a clamp, the rotate-drag start moves to the clamped pitch and the current mouse
			// Y, so reversing direction responds at once instead of first undoing the overshoot.
			if (pitchClamped)
			{
				_startPivotAngles.x = pitch;
				_startMousePos.y = Input.mousePosition.y;
				_lastMousePos.y = _startMousePos.y;
			}
			// Roll is always kept from the pivot, so only pitch and yaw change.
			targetAngles.z = cameraPivot.localEulerAngles.z;
			cameraPivot.localEulerAngles = targetAngles;
		}

		void UpdateCameraZoom(float mouseWheelDelta)
		{
			// Cancel zoom animation if mouse zooming
			StopZoomAnimation();
			// Filter out mouse inputs only
			if (mouseWheelDelta < MOUSE_WHEEL_THRESHOLD && mouseWheelDelta > -MOUSE_WHEEL_THRESHOLD)
			{
				return;
			}
			// Past the threshold, each wheel unit narrows the field of view by 2.5 degrees; for
			// example a delta of 1 at 25 gives 22.5, and the result is clamped to 15..35.
			float fieldOfView = _mainCamera.fieldOfView;
			fieldOfView -= (mouseWheelDelta * 2.5f);
			SetFOV(fieldOfView);
		}

		void SetFOV(float fieldOfView)
		{
			_cameraChangedPosition = true;
			fieldOfView = Mathf.Clamp(fieldOfView, ZOOM_MIN, ZOOM_MAX);
			_mainCamera.fieldOfView = fieldOfView;
		}

		void AnimateCameraZoom()
		{
			// The counter runs down from 0.3 s and delta rises toward 1 through the cubic
			// ease-out; for example 0.1 s in, delta is about 0.33.
			if (_zoomAnimationCounter > 0.0f)
			{
				_zoomAnimationCounter -= Time.deltaTime;
				float delta = (ZOOM_ANIM_DURATION - _zoomAnimationCounter) / ZOOM_ANIM_DURATION;
				double percentage = _cubicEaseOut(delta, 0, 1f, 1f);
				float newZoom = Mathf.Lerp(_startingZoom, _targetZoom, (float)percentage);
				SetFOV(newZoom);
			}
		}

		public void SetTargetZoom(float targetZoom)
		{
			// Every call restarts the full 0.3 s animation from the camera's current field of
			// view.
			_startingZoom = _mainCamera.fieldOfView;
			_targetZoom = targetZoom;
			_zoomAnimationCounter = ZOOM_ANIM_DURATION;
		}

		void StopZoomAnimation()
		{
			// Setting the target to the current value makes a later animation start from where the
			// camera stopped.
			_targetZoom = _mainCamera.fieldOfView;
			_zoomAnimationCounter = 0f;
		}

		// PUBLIC STATIC FUNCS //
		public static void ForceCameraUpdate()
		{
			// Only marks the flag; OnCameraMoved is raised on the instance's next Update.
			if (_instance)
			{
				_instance._cameraChangedPosition = true;
			}
		}

		public static void SetFollowTarget(Transform followTarget)
		{
			if (_instance == null || followTarget == null)
			{
				return;
			}
			_instance.followTarget = followTarget;
			_instance.followingPos = false;
		}

		public static void ClearFollowTarget()
		{
			if (_instance == null)
			{
				return;
			}
			_instance.ClearFollow();
		}

		void FollowMyTarget()
		{
			// A mouse drag in progress ends the follow entirely, while PauseFollow below only
			// holds it.
			if (_draggingCamera)
			{
				ClearFollow();
				return;
			}
			if(PauseFollow)
			{
				return;
			}
			var myPos = followPos;
			if (followTarget)
			{
				myPos = followTarget.position;
			}
			myPos.y = 0f; //Camera follow at 0 height
			// Each frame covers 1.6 × deltaTime of the remaining distance, about 2.7% at 60 fps,
			// so the pivot slows near the target and is still clamped by SetPosition.
			var target = Vector3.Lerp(cameraPivot.position, myPos, Time.deltaTime * 1.6f);
			SetPosition(target);
		}

		void ClearFollow()
		{
			followTarget = null;
			followPos = new Vector3();
			followingPos = false;
		}

		public static void SetFollowPosition(Vector3 position)
		{
			if (_instance == null)
			{
				return;
			}
			_instance.followPos = position;
			_instance.followingPos = true;
			_instance.followTarget = null;
		}

		/// <summary>
		/// Any earlier follow is dropped first; with animate the pivot glides there via follow mode
		/// and keeps holding that point until the follow is cleared, and without it the pivot jumps
		/// straight there within bounds.
		/// </summary>
		public void SetCameraPosition(Vector3 position, bool animate)
		{
			if (followingPos || followTarget)
			{
				ClearFollow();
			}
			if (animate)
			{
				SetFollowPosition(position);
			}
			else
			{
				SetPosition(position);
			}
		}

		public void SetCameraYAxisRotation(float angleY, bool animate)
		{
			// Keeps the current pitch and roll and replaces only yaw, and pitch still passes
			// through the tilt clamp.
			SetRotationAngles(new Vector3(cameraPivot.localEulerAngles.x, angleY, cameraPivot.localEulerAngles.z));
		}

		public void SetCameraZoom(float fieldOfView, bool animate)
		{
			if (animate)
			{
				SetTargetZoom(fieldOfView);
			}
			else
			{
				SetFOV(fieldOfView);
			}
		}

		// STATIC FUNCS //
		public static Vector2 GetRotatedVector(Vector2 vector)
		{
			// With no instance the vector comes back unrotated.
			if (!_instance)
			{
				return RotateVector(vector, 0f);
			}
			return RotateVector(vector, _instance.cameraPivot.eulerAngles.y);
		}

		/// <summary>
		/// Rotates clockwise by the angle in degrees; at 90, (1, 0) becomes (0, -1) and (0, 1)
		/// becomes (1, 0).
		/// </summary>
		static Vector2 RotateVector(Vector2 vector, float angle)
		{
			angle *= Mathf.Deg2Rad;
			float sin = Mathf.Sin(angle);
			float cos = Mathf.Cos(angle);
			float tx = vector.x;
			float ty = vector.y;
			vector.x = (cos * tx) + (sin * ty);
			vector.y = (cos * ty) - (sin * tx);
			return vector;
		}

		// HIDDEN FUNCS //
		public void MouseDragPressed()
		{
			// These mouse handlers only set flags, which Update reads each frame.
			_mouseCameraDrag = true;
		}

		public void MouseDragReleased()
		{
			_mouseCameraDrag = false;
		}

		public void MouseRotatePressed()
		{
			_mouseCameraRotate = true;
		}

		public void MouseRotateReleased()
		{
			_mouseCameraRotate = false;
		}

		public void MouseScroll(float mouseWheelAxis)
		{
			UpdateCameraZoom(mouseWheelAxis);
		}

		public void GamepadCameraRotate(Vector2 rotationAxis)
		{
			// Full stick turns 140 degrees per second; stick up raises pitch and stick right
			// lowers yaw.
			if (rotationAxis == Vector2.zero)
			{
				return;
			}
			Vector3 target = cameraPivot.localEulerAngles;
			target.x += rotationAxis.y * 140f * Time.deltaTime;
			target.y += -rotationAxis.x * 140f * Time.deltaTime;
			SetRotationAngles(target);
		}

		public void GamepadCameraMove(Vector2 moveAxis)
		{
			if (moveAxis == Vector2.zero)
			{
				return;
			}
			// Gamepad movement drops any follow straight away, before moving.
			ClearFollow();
			//Fix movement direction with rotation
			moveAxis = RotateVector(moveAxis, cameraPivot.eulerAngles.y);
			// Full stick moves 12.5 units per second, added to the current pivot position.
			Vector3 target = new Vector3
			{
				x = moveAxis.x * 12.5f * Time.deltaTime,
				z = moveAxis.y * 12.5f * Time.deltaTime,
			};
			target += cameraPivot.position;
			SetPosition(target);
		}

		public void GamepadZoomToggle()
		{
			// When nothing is followed and an active unit exists, the press starts following that
			// unit and leaves zoom alone; otherwise it steps to the next zoom level.
			if (!followTarget)
			{
				var unitScript = Units.UnitController.GetActiveUnit();
				if (unitScript != null)
				{
					SetFollowTarget(unitScript.transform);
					return;
				}
			}
			_toggleZoomIndex--;
			if (_toggleZoomIndex < 0)
			{
				_toggleZoomIndex = _toggleZoomLevels.Length - 1;
			}
			SetTargetZoom(_toggleZoomLevels[_toggleZoomIndex]);
		}

		// CLEANUP //
		void OnDestroy()
		{
			// Clearing the static event drops every subscriber, so billboards subscribe again only
			// when next enabled.
			_instance = null;
			OnCameraMoved = null;
		}
	}
}
