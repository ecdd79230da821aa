/*
 * When it starts, in the editor or in play, it strips VertexInstanceStream components from its
 * object and children, then removes itself.
 */
using UnityEngine;
using JBooth.VertexPainterPro;

namespace SolroRel {
    [ExecuteInEditMode]
    public class CleanOffVertexPainter : MonoBehaviour {

        private void Start() {
            VertexInstanceStream[] vs = GetComponentsInChildren<VertexInstanceStream>();

            Debug.Log($"<color=orange>Found {vs.Length} VertexInstanceStream to destroy...</color>");

            for (int i = 0; i < vs.Length; i++) {
                // DestroyImmediate is needed because deferred Destroy is not allowed in edit mode.
                // GetComponentsInChildren skips inactive children by default.
                DestroyImmediate(vs[i]);
            }

            DestroyImmediate(this);
        }
    }
}
