/*
 * Loads a scene by name through SceneManager, which replaces the open scenes by default.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class TempGoToScene : MonoBehaviour {

    private void Awake() {
        useGUILayout = false;
    }

    public void GoToScene(string sceneName) {
        SceneManager.LoadScene(sceneName);
    }
}
