using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.UI
{
    /// <summary>
    /// Shows thought bubbles with an action die face over units. Generated without a bubble prefab
    /// when the scene has no controller, it shows none.
    /// </summary>
    public class ThoughtBubbleController : AutoGeneratingSingletonMonoBehaviour<ThoughtBubbleController>
    {
        [Header("Thought Bubble")]
        [SerializeField]
        private GameObject _thoughtBubblePrefab;
        [SerializeField]
        private Vector3 _offset = new Vector3(0f, 2.4f, 0f);
        [SerializeField]
        private float _duration = 2f;

        /// <summary>
        /// The bubble is parented to the thinker so it follows it, and removed after the duration.
        /// </summary>
        public void CreateThought(ActionDiceFace actionDiceFace, GameObject thinker)
        {
            if (_thoughtBubblePrefab == null)
                return;

            GameObject bubble = Instantiate(_thoughtBubblePrefab, thinker.transform.position + _offset, Quaternion.identity);
            bubble.transform.SetParent(thinker.transform, true);

            Image icon = bubble.GetComponentInChildren<Image>();
            if (icon != null)
                icon.sprite = IconManager.GetSprite(actionDiceFace);

            Destroy(bubble, _duration);
        }
    }
}
