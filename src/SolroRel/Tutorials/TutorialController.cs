/*
 * Holds the scene's tutorial settings and state behind a static instance. It exposes inspector
 * flags for hero health, guild navigation and skipping or ignoring game phases, the list of
 * tutorial heroes, and the tutorial currently in focus. Tutorial scripts register through
 * AddActiveTutorial and RemoveActiveTutorial. The newest registration sits at index 0 and is
 * reported as ActiveTutorial. Awake sets the instance and can reset hero spawn health, Start can
 * disable guild navigation, and OnDestroy clears the instance.
 */
using UnityEngine;
using System.Collections.Generic;
using SolroRel.Adventures;
using ReusableScripts.MonoBehaviours;
using SolroRel.UI;
using SolroRel.GameStates;

namespace SolroRel.Tutorials
{
    public class TutorialController : MonoBehaviour
    {
        #region Main Components
        /// <summary>
        /// Null before Awake runs and after OnDestroy; if two controllers exist, the last Awake
        /// wins.
        /// </summary>
        private static TutorialController _instance = null;
        public static TutorialController Instance { get { return _instance; } }
        #endregion

        [SerializeField]
        private bool _startHeroesWithMaxHealth;
        [SerializeField]
        private bool _allowNavigationToEltetor;

        // Tutorial's ignore certain important game states that can interupt the flow of the tutorial
        [SerializeField, Header("Game States")]
        private bool _ignoreFormationSetup;
        [SerializeField]
        private bool _ignoreDicePhase;
        [SerializeField]
        private bool _skipEncounterEndPhase;

        [SerializeField, Header("Tile Info")]
        private List<GameHeroData> _tutorialHeroes = new List<GameHeroData>();
        public List<GameHeroData> TutorialHeroes { get { return _tutorialHeroes; } }

        public bool StartHeroesWithMaxHealth { get { return _startHeroesWithMaxHealth; } }
        public bool AllowNavigationToEltetor { get { return _allowNavigationToEltetor; } }

        public bool IgnoreFormationSetup { get { return _ignoreFormationSetup; } }
        public bool IgnoreDicePhase { get { return _ignoreDicePhase; } }
        public bool SkipEncounterEndPhase { get { return _skipEncounterEndPhase; } }
        
        // Store all tutorials that are currently doing something, to keep track of where in the waterfall we currently are.
        private List<TutorialScript> _activeTutorials = new List<TutorialScript>();
        /// <summary>
        /// The most recently added tutorial, or null when the list is empty. For example, adding A
        /// then B gives B, and removing B gives A again.
        /// </summary>
        public TutorialScript ActiveTutorial 
        { 
            get 
            { 
                if (_activeTutorials.Count > 0)
                {
                    return _activeTutorials[0];
                }
                return null;
            }
        }

        private void Awake()
        {
            _instance = this;
            useGUILayout = false;

            // Apply max health to heroes from tutorial (GameHeroData is stored in the tutorial controller to bypass it breaking when reloading the scene.)
            if (StartHeroesWithMaxHealth && !SingletonMonoBehaviour<AdventureManager>.InstanceIsNull)
            {
                foreach (GameHeroData hero in AdventureManager.Instance.AllHeroes)
                {
                    if (hero != null)
                    {
                        // Passes 0 for every non-null hero. The whole loop is skipped when
                        // AdventureManager has no instance.
                        hero.SetSpawnHealthAmount(0);
                    }
                }
            }
        }

        private void Start()
        {
            // Prevent navigation to the guild menu
            TopUIButtons topUIButtons = FindObjectOfType<TopUIButtons>();

            // Unity's bool conversion is false when no TopUIButtons exists in the scene.
            if (!_allowNavigationToEltetor && topUIButtons)
            {
                topUIButtons.DisableGuildNavButtons();
            }
        }

        public void AddActiveTutorial(TutorialScript tutorialScript)
        {
            // Inserting at 0 makes the list act as a stack. Duplicates are not checked, so a
            // script added twice needs two removals.
            _activeTutorials.Insert(0, tutorialScript);
        }

        public void RemoveActiveTutorial(TutorialScript tutorialScript)
        {
            // Removes only the first occurrence and does nothing if the script is absent.
            _activeTutorials.Remove(tutorialScript);
        }

        public void ContinueToNextTile()
        {
            // Skipped when no AdventureManager instance exists.
            if (AdventureManager.Instance)
            {
                AdventureManager.Instance.ContinueToNextEncounter();
            }
        }

        public void CreateTutorialPopup(GameObject tutorialPopupPrefab)
        {
            // Requires the prefab to carry a TutorialPopup component and a TutorialPanel to exist
            // in the scene.
            TutorialPopup tutorialPopup = Instantiate(tutorialPopupPrefab).GetComponent<TutorialPopup>();

            // Get interface tied to tutorial content
            TutorialPanel tutorialPanel = FindObjectOfType<TutorialPanel>();
            // Passing false keeps the popup's local layout instead of preserving its world
            // position under the new parent.
            tutorialPopup.transform.SetParent(tutorialPanel.transform, false);

            tutorialPopup.Activate();
        }

        private void OnDestroy()
        {
            _instance = null;
        }
    }
}
