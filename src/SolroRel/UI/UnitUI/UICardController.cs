using System.Collections.Generic;
using ReusableScripts.MonoBehaviours;
using SolroRel.GameStates;
using SolroRel.Units;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.UI.UnitUI
{
    /// <summary>
    /// Holds a unit card in the card dock for each unit that requests one; a card goes when its
    /// unit is destroyed. The dock slides in for the activation phase, where the cards are used, and
    /// out for the other states. Generated without a card prefab when the scene has no controller, it
    /// makes no cards.
    /// </summary>
    public class UICardController : AutoGeneratingSingletonMonoBehaviour<UICardController>
    {
        [Header("Unit Cards")]
        [SerializeField]
        private RectTransform _cardContainer;
        [SerializeField]
        private GameObject _unitCardPrefab;

        private readonly List<UnitScript> _units = new List<UnitScript>();
        private readonly List<GameObject> _cards = new List<GameObject>();

        private const float DOCK_DURATION = 0.3f;

        private void OnEnable()
        {
            GameController.OnGameStateChanged += GameStateChanged;
        }

        private void OnDisable()
        {
            GameController.OnGameStateChanged -= GameStateChanged;
        }

        private void GameStateChanged(GameStateID gameStateID)
        {
            if (_cardContainer == null)
                return;

            UnitCardDock dock = _cardContainer.GetComponent<UnitCardDock>();
            if (gameStateID == GameStateID.PrimaryActionPhase)
                dock.AnimateIn(DOCK_DURATION);
            else
                dock.AnimateOut(DOCK_DURATION);
        }

        public void RequestUnitCard(UnitScript unit)
        {
            if (_unitCardPrefab == null)
                return;

            GameObject card = Instantiate(_unitCardPrefab);
            card.transform.SetParent(_cardContainer, false);
            card.GetComponent<Image>().sprite = unit.UnitPortrait;
            card.GetComponent<MouseOverZone>().OnMouseOver += unit.OnMouseOverCard;
            _units.Add(unit);
            _cards.Add(card);
        }

        /// <summary>
        /// The unit whose card the pointer is over, through the card's MouseOverZone.
        /// </summary>
        public static ICombatObject GetMouseOverCombatObject()
        {
            for (int i = 0; i < Instance._cards.Count; i++)
            {
                MouseOverZone zone = Instance._cards[i] != null ? Instance._cards[i].GetComponent<MouseOverZone>() : null;
                if (zone != null && zone.MouseOver && Instance._units[i] != null)
                    return Instance._units[i];
            }
            return null;
        }

        private void Update()
        {
            for (int i = _units.Count - 1; i >= 0; i--)
            {
                if (_units[i] == null)
                {
                    if (_cards[i] != null)
                        Destroy(_cards[i]);
                    _units.RemoveAt(i);
                    _cards.RemoveAt(i);
                }
            }
        }
    }
}
