/// <summary>
/// A component that allows the tracking of units that are not currently on screen.
/// </summary>

using SolroRel.CameraSystem;
using SolroRel.GameStates;
using SolroRel.UnitGroups;
using SolroRel.Units;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.Units
{
    /// <summary>
    /// Shows an on-screen marker for the current combat object whenever that object is off screen.
    /// The marker is clamped to the screen edge, with an arrow pointing toward the target. The
    /// target comes from activation events, which are subscribed only during the primary action
    /// phase. The marker is updated each time the camera moves and whenever a new target is set.
    /// </summary>
    public class OffscreenUnitTracker : MonoBehaviour
    {
        private ICombatObject _targetObject;
        private Camera _mainCamera;

        [SerializeField, Header("UI Elements")]
        private Image _unitPortrait;
        [SerializeField] protected RectTransform unitTracker;
        [SerializeField] protected RectTransform unitTrackerArrow;

        /// <summary>
        /// Starts false, so the first HideTracker call in Start really deactivates the tracker.
        /// </summary>
        private bool _trackerHidden;

        private void Awake()
        {
            useGUILayout = false;
        }

        private void Start()
        {
            HideTracker();

            // The main camera is cached once, so a camera swapped in later is not used.
            _mainCamera = Camera.main;
            SimpleCameraControls.OnCameraMoved += OnCameraMoved;
            GameController.OnGameStateChanged += OnGameStateChanged;
        }

        private void OnGameStateChanged(GameStateID currentGameState)
        {
            // Activation events are handled only during the primary action phase and unsubscribed
            // in every other state.
            if (currentGameState == GameStateID.PrimaryActionPhase)
            {
                ActivationController.OnCombatObjectSetActive += OnCombatObjectSetActive;
                ActivationController.OnCombatObjectSetInactive += OnCombatObjectSetInactive;
            }
            else
            {
                ActivationController.OnCombatObjectSetActive -= OnCombatObjectSetActive;
                ActivationController.OnCombatObjectSetInactive -= OnCombatObjectSetInactive;
            }
        }

        public void OnCameraMoved(Transform cameraTransform)
        {
            UpdateTrackerElements();
        }

        private void UpdateTrackerElements()
        {
            if (_targetObject == null || _mainCamera == null)
                return;

            Vector3 targetPos;
            // Units are tracked by their graphics position, and other combat objects by the world
            // position of their square.
            if (_targetObject is IUnitScript)
                targetPos = (_targetObject as IUnitScript).GraphicsPos;
            else
                targetPos = _targetObject.CurrentSquare.WorldPos;
            // The point 0.5 units above the target is projected to screen pixels.
            Vector2 targetScreenPos = _mainCamera.WorldToScreenPoint(targetPos + new Vector3(0f, 0.5f, 0f));

            Rect uiScreen = new Rect(0f, 0f, Screen.width, Screen.height);

            // if target is on screen, hide tracker
            if (uiScreen.Contains(targetScreenPos))
            {
                HideTracker();
            }
            // if off screen, show and update tracker
            else
            {
                ShowTracker();

                Vector2 uiPos = targetScreenPos;
                // The margin is 7% of screen height. At 1080 pixels high this is 75.6, so a target
                // at x = -300 on a 1920-wide screen puts the marker at x = 75.6.
                float uiPosOffset = Screen.height * 0.07f;
                uiPos.x = Mathf.Clamp(uiPos.x, uiPosOffset, Screen.width - uiPosOffset);
                uiPos.y = Mathf.Clamp(uiPos.y, uiPosOffset, Screen.height - uiPosOffset);
                unitTracker.position = uiPos;

                // The arrow points from the clamped marker toward the real target position. A
                // target directly to the left gives an angle of 180, so the arrow's z rotation is
                // 90.
                Vector2 arrowDir = targetScreenPos - uiPos;
                float angle = Mathf.Atan2(arrowDir.y, arrowDir.x) * Mathf.Rad2Deg;
                unitTrackerArrow.localEulerAngles = new Vector3(0f, 0f, angle - 90f);
            }
        }

        private void ShowTracker()
        {
            // The flag means SetActive is called only when visibility actually changes.
            if (!_trackerHidden)
                return;

            _trackerHidden = false;
            unitTracker.gameObject.SetActive(true);
        }

        private void HideTracker()
        {
            if (_trackerHidden)
                return;

            _trackerHidden = true;
            unitTracker.gameObject.SetActive(false);
        }

        #region CombatObject Events

        private void OnCombatObjectSetActive(ICombatObject combatObject)
        {
            // A null activation is ignored, so the current target stays.
            if (combatObject == null)
                return;

            _targetObject = combatObject;
            // The portrait comes from the unit or the spawn point. Any other kind of object clears
            // it.
            if (_targetObject is IUnitScript)
                _unitPortrait.sprite = (_targetObject as IUnitScript).UnitPortrait;
            else if (_targetObject is ISpawnPoint)
                _unitPortrait.sprite = (_targetObject as ISpawnPoint).SpawnerPortrait;
            else
                _unitPortrait.sprite = null;

            UpdateTrackerElements();
        }

        private void OnCombatObjectSetInactive(ICombatObject combatObject)
        {
            // Only the tracked object's own deactivation clears the tracker. Other objects going
            // inactive are ignored.
            if (combatObject != _targetObject)
                return;

            _targetObject = null;
            _unitPortrait.sprite = null;
            HideTracker();
        }

        #endregion CombatObject Events

        #region Preventing Memory Leaks

        private void OnDestroy()
        {
            // All four handlers are removed, including the activation handlers that may never have
            // been added, which has no effect.
            SimpleCameraControls.OnCameraMoved -= OnCameraMoved;
            GameController.OnGameStateChanged -= OnGameStateChanged;
            ActivationController.OnCombatObjectSetActive -= OnCombatObjectSetActive;
            ActivationController.OnCombatObjectSetInactive -= OnCombatObjectSetInactive;
        }

        #endregion Preventing Memory Leaks
    }
}
