/*
 * Shows a smoothed frame rate in the top-right corner of the screen. Update counts frames and adds
 * up frame time. Every 0.25 seconds it turns the count into a rate, folds that rate into a running
 * average over up to ten such windows, and rebuilds the label text that OnGUI draws.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {
    const float UPDATE_INTERVAL = 0.25f; //Update interval for fps display.

    private int frameCount;
    public float dt;
    public float fps;

    private string displayString = string.Empty;

    private float _avgFPS;
    private float _totalFPS;
    private int _ticks;

    void Awake() {
        // Skips Unity's GUILayout pass for OnGUI, which only uses GUI.Label.
        useGUILayout = false;
    }

    void Update() {
        frameCount++;
        dt += Time.deltaTime;

        if (dt >= UPDATE_INTERVAL) {
            // Example: 15 frames in one window give 15 / 0.25 = 60.
            fps = frameCount / UPDATE_INTERVAL;
            frameCount = 0;
            // Subtracting, rather than zeroing, carries the time past 0.25 into the next window.
            dt -= UPDATE_INTERVAL;

            _ticks++;
            _totalFPS += fps;
            _avgFPS = _totalFPS / _ticks;
            // The average is taken before this reset, so the tenth window averages ten samples and
            // the next window starts over from a single sample.
            if (_ticks >= 10) {
                _ticks = 0;
                _totalFPS = 0;
            }

            // The format pads to two integer digits: 8 shows as 08.0 and 59.5 shows as 59.5.
            displayString = string.Format("FPS: {0}", _avgFPS.ToString("00.0"));
        }
    }

    void OnGUI() {
        // The label is 72 by 24 pixels, 6 pixels from the top and flush with the right edge.
        GUI.Label(new Rect(Screen.width - 72, 6, 72, 24), displayString);
    }
}
