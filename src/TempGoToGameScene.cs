/*
 * Loads the game scene for the adventure manager's current tile when Space is pressed or GoToScene
 * is called. GoToScene checks the manager instance, its current level data and its current tile
 * data, in that order. It logs a warning and returns at the first one missing; otherwise it hands
 * the tile's scene name to SceneTransition.
 */
using UnityEngine;

using SolroRel.Adventures;
using SolroRel.SceneTransitions;

using ReusableScripts.MonoBehaviours;

public class TempGoToGameScene : MonoBehaviour {
    private void Awake() {
        useGUILayout = false;
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Space)) {
            GoToScene();
        }
    }

    public void GoToScene() {
        // The order matters: each later check dereferences the Instance that the earlier checks
        // confirmed.
        if(!SingletonMonoBehaviour<AdventureManager>.Instance) {
            Debug.LogWarning("Warning! There is no adventure manager in the scene!");
            return;
        }
        else if(SingletonMonoBehaviour<AdventureManager>.Instance.CurrentLevelData == null) {
            Debug.LogWarning("Warning! There is no Level Data on the adventure manager in the scene!");
            return;
        }
        else if(SingletonMonoBehaviour<AdventureManager>.Instance.CurrentTileData == null) {
            Debug.LogWarning("Warning! There is no Tile Data within the Level Data for the current completion index!");
            return;
        }
        SceneTransition.LoadGameScene(SingletonMonoBehaviour<AdventureManager>.Instance.CurrentTileData.SceneName);
    }
}
