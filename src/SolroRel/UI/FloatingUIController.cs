/*
 * Pairs each unit that requests a UI with its UI instance, in two lists kept index-aligned.
 * RequestUnitUI adds to both lists, and each stats change of the unit rebuilds that UI's health
 * text and icons. LateUpdate runs after every Update call. It drops pairs whose unit or UI has
 * been destroyed, shows or hides each UI, and places it at its unit's screen position. Only the
 * instance that woke last takes requests, and a request made before any instance exists is
 * dropped.
 */
using System.Collections.Generic;
using System.Linq;
using SolroRel.Abilities.StatusEffects;
using SolroRel.Units;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.UI
{
    /// <summary>
    /// Keeps a floating UI element on the screen over each unit that requests one, shown while the
    /// unit is active, selected or hovered, and removed with it. It shows the unit's health and an icon
    /// per status effect that is not hidden; pointing at an icon shows the effect's tooltip.
    /// </summary>
    public class FloatingUIController : MonoBehaviour
    {
        [Header("Unit UI")]
        [SerializeField]
        private RectTransform _container;
        [SerializeField]
        private GameObject _unitUIPrefab;
        [SerializeField]
        private MouseOverZone _statusEffectIconPrefab;
        /// <summary>
        /// Lifts the anchor point above the unit's pivot before projection, by 2 units up by
        /// default.
        /// </summary>
        [SerializeField]
        private Vector3 _worldOffset = new Vector3(0f, 2f, 0f);

        private static FloatingUIController _instance = null;
        private static bool _forceHighlightAll = false;

        /// <summary>
        /// Parallel to _unitUIs: index i of each list belongs together, so every add or removal
        /// must happen on both lists.
        /// </summary>
        private readonly List<UnitScript> _units = new List<UnitScript>();
        private readonly List<RectTransform> _unitUIs = new List<RectTransform>();

        private void Awake()
        {
            _instance = this;
            useGUILayout = false;
        }

        public static void RequestUnitUI(UnitScript unit)
        {
            if (_instance == null)
                return;

            GameObject unitUI = Instantiate(_instance._unitUIPrefab);
            unitUI.transform.SetParent(_instance._container, false);
            _instance._units.Add(unit);
            _instance._unitUIs.Add(unitUI.transform as RectTransform);

            FloatingUIController controller = _instance;
            // The lambda captures the unit and its UI and stays on the unit's event after the UI
            // is destroyed. That is why UpdateUnitUI first checks that the UI still exists.
            unit.OnStatsChanged += () => controller.UpdateUnitUI(unit, unitUI);
            controller.UpdateUnitUI(unit, unitUI);
        }

        private void UpdateUnitUI(UnitScript unit, GameObject unitUI)
        {
            if (!unitUI)
                return;

            unitUI.GetComponentInChildren<TextMeshProUGUI>(true).text = unit.CurrentHealth + "/" + unit.MaxHealth;

            // Icons are rebuilt on every change. Destroy takes effect at the end of the frame, so
            // the old icons remain until then.
            foreach (MouseOverZone oldIcon in unitUI.GetComponentsInChildren<MouseOverZone>(true))
                Destroy(oldIcon.gameObject);

            // OfType keeps only the entries that are StatusEffect instances, and hidden effects
            // get no icon.
            foreach (StatusEffect statusEffect in unit.Status.StatusEffects.OfType<StatusEffect>().Where(statusEffect => !statusEffect.Hidden))
            {
                MouseOverZone icon = Instantiate(_statusEffectIconPrefab);
                icon.transform.SetParent(unitUI.transform, false);
                icon.name = statusEffect.Name;
                icon.GetComponent<Image>().sprite = statusEffect.Sprite;
                icon.OnMouseOver += mouseOver =>
                {
                    if (mouseOver)
                        Tooltips.ShowTooltip(statusEffect, icon.transform.position);
                    else
                        Tooltips.Clear();
                };
            }
        }

        /// <summary>
        /// While forced, every unit's UI shows, not only the active, selected or hovered unit's.
        /// </summary>
        public static void ForceHighlightAll(bool highlight)
        {
            _forceHighlightAll = highlight;
        }

        private void LateUpdate()
        {
            Camera mainCamera = Camera.main;
            // The loop runs backwards so that RemoveAt never shifts an entry not yet visited.
            for (int i = _units.Count - 1; i >= 0; i--)
            {
                // Unity's == null is also true for destroyed objects, so a unit destroyed
                // elsewhere is caught here.
                if (_units[i] == null || _unitUIs[i] == null)
                {
                    if (_unitUIs[i] != null)
                        Destroy(_unitUIs[i].gameObject);
                    _units.RemoveAt(i);
                    _unitUIs.RemoveAt(i);
                    continue;
                }

                _unitUIs[i].gameObject.SetActive(_units[i].gameObject.activeInHierarchy
                    && (_forceHighlightAll || _units[i].Active || _units[i].Selected || _units[i].MouseOver));
                // The position is updated even while the UI is hidden, so it appears in the right
                // place once it is shown.
                if (mainCamera != null)
                    _unitUIs[i].position = mainCamera.WorldToScreenPoint(_units[i].transform.position + _worldOffset);
            }
        }

        private void OnDestroy()
        {
            _instance = null;
        }
    }
}
