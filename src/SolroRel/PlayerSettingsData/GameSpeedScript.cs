/*
 * Keeps game-wide settings in static fields: UI scale, game speed and three volume levels, with
 * the music and sound-effect getters scaling their stored levels by the master volume. Every
 * volume setter raises OnVolumeChanged so listeners can read the levels again. SetGameSpeedScript
 * copies its inspector value into the game speed setting every frame.
 */
using UnityEngine;

namespace SolroRel.PlayerSettingsData {
    public static class PlayerSettings {

        private static GameSpeed _gameSpeed;

        private static float _uiScale = 1.0f;

        private static float _masterVolume = 0.7f;
        private static float _musicVolume = 0.5f;
        private static float _soundEffectsVolume = 0.8f;
        public static event VolumeChanged OnVolumeChanged;

        public static float UIScale {
            get { return _uiScale; }
            set { _uiScale = value; }
        }

        public static float MasterVolume {
            get { return _masterVolume; }
            set {
                _masterVolume = value;
                // Fires even when the value is unchanged. Subscribers should read MusicVolume and
                // SoundEffectsVolume, which already include the master level.
                OnVolumeChanged?.Invoke();
            }
        }

        public static float MusicVolume {
            // Returns the effective level, not the stored one. With master 0.7 and music 0.5 this
            // reads 0.35; assigning 0.35 back stores 0.35, which then reads 0.245.
            get { return _musicVolume * _masterVolume; }
            set {
                _musicVolume = value;
                OnVolumeChanged?.Invoke();
            }
        }

        public static float SoundEffectsVolume {
            get { return _soundEffectsVolume * _masterVolume; }
            set {
                _soundEffectsVolume = value;
                OnVolumeChanged?.Invoke();
            }
        }

        public static GameSpeed GameSpeed {
            get { return _gameSpeed; }
            set {
                _gameSpeed = value;
            }
        }
    }

    public class SetGameSpeedScript : MonoBehaviour {
        [Header("Game Speed Setting")]
        public GameSpeed GameSpeed;

        private void Awake() {
            useGUILayout = false;
        }

        private void Update() {
            // While this component is active it writes its value every frame, so a GameSpeed set
            // elsewhere lasts at most until the next Update.
            if (PlayerSettings.GameSpeed != this.GameSpeed) {
                PlayerSettings.GameSpeed = GameSpeed;
            }
        }
    }
}
