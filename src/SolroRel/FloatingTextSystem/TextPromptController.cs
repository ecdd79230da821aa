/// <summary>
/// A controller for creating animated text prompts at a screen position.
/// </summary>

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.FloatingTextSystem
{
    /// <summary>
    /// Creates floating text prompts under the portraits panel, activates each one after its own
    /// delay, and tracks live prompts so they can be removed one at a time or all together. It
    /// works through a static instance set in Awake. Every static entry point except ClearAll uses
    /// that instance without checking it, so those calls need a controller that has already awoken.
    /// </summary>
    public class TextPromptController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and reset to null in OnDestroy. The last controller to wake is the one in
        /// use.
        /// </summary>
        private static TextPromptController _instance = null;

        [Header("Unit Portraits Panel")]
        public RectTransform portraitsPanel;

        [Header("Text Prompt Prefab")]
        public GameObject textPromptPrefab;

        private List<TextPrompt> _textList = new List<TextPrompt>();

        private void Awake()
        {
            _instance = this;
            useGUILayout = false;
        }

        /// <summary>
        /// Creates a text prompt at the desired position.
        /// </summary>
        /// <param name="text">String text to show on the prompt.</param>
        /// <param name="position">Where to place prompt on screen.</param>
        public static void CreateTextPrompt(string text, Vector3 position, float delay, bool clearPrevious = false)
        {
            // With clearPrevious set, every listed prompt is destroyed before the new one is made,
            // including prompts still waiting out their delay.
            if (clearPrevious)
                ClearAll();

            TextPrompt textPrompt = CreateBaseObject(position);
            textPrompt.Setup(text);
            _instance.AddToQueue(textPrompt, delay);
        }

        private static TextPrompt CreateBaseObject(Vector3 pos)
        {
            GameObject go = Instantiate(_instance.textPromptPrefab);
            TextPrompt textPrompt = go.GetComponent<TextPrompt>();
            // Passing false keeps the prefab's local layout instead of its world position, so
            // `position` below is read relative to the panel's anchors.
            textPrompt.rectTransform.SetParent(_instance.portraitsPanel, false);
            textPrompt.rectTransform.anchoredPosition = pos;
            return textPrompt;
        }

        private void AddToQueue(TextPrompt textPrompt, float delay)
        {
            // The prompt is listed as soon as it is created, before its delay runs out, so
            // ClearAll can reach it early.
            _textList.Add(textPrompt);
            StartCoroutine(ActivateText(textPrompt, delay));
        }

        private IEnumerator ActivateText(TextPrompt textPrompt, float delay)
        {
            // A delay of zero or less still waits until at least the next frame before Activate
            // runs.
            yield return new WaitForSeconds(delay);

            textPrompt.Activate();
        }

        public static void ClearText(TextPrompt textPrompt)
        {
            _instance.Clear(textPrompt);
        }

        public static void ClearAll()
        {
            if (!_instance)
                return;

            // Each Clear call removes index 0 from the list, so the loop shrinks the list to empty
            // and then stops.
            while (_instance._textList.Count > 0)
            {
                _instance.Clear(_instance._textList[0]);
            }
        }

        public void Clear(TextPrompt textPrompt)
        {
            // Removing a prompt that is not in the list does nothing, but its GameObject is still
            // destroyed.
            _instance._textList.Remove(textPrompt);
            Destroy(textPrompt.gameObject);
        }

        private void OnDestroy()
        {
            _instance = null;
        }
    }
}
