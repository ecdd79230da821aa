/*
 * Sends game-progress events to Unity Analytics: level start, completion and quit, tile completion
 * and replay, and quest replay. Each public method writes the level name, the difficulty and,
 * where one is given, a tile index into its own static dictionary. It then passes that dictionary
 * to Analytics.CustomEvent under a fixed event name. The dictionaries are reused across calls
 * rather than rebuilt, so each call overwrites the same keys and every event of one kind carries
 * the same key set.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

namespace Analytics
{
    public static class SDTAnalytics
    {
        /// <summary>
        /// There is one payload dictionary per event kind, so events that send only LevelName and
        /// Difficulty never carry a stale TileIndex left behind by another event.
        /// </summary>
        private static Dictionary<string, object> _levelCompletedDictionary = new Dictionary<string, object>();
        private static Dictionary<string, object> _levelQuitDictionary = new Dictionary<string, object>();
        private static Dictionary<string, object> _levelStartDictionary = new Dictionary<string, object>();
        private static Dictionary<string, object> _questReplayDictionary = new Dictionary<string, object>();
        private static Dictionary<string, object> _tileCompleteDictionary = new Dictionary<string, object>();
        private static Dictionary<string, object> _tileReplayDictionary = new Dictionary<string, object>();

        public static void LevelCompletedAnalyticEvent(string levelName, string difficultyName)
        {
            _levelCompletedDictionary["LevelName"] = levelName;
            _levelCompletedDictionary["Difficulty"] = difficultyName;

            UnityEngine.Analytics.Analytics.CustomEvent("LevelCompleted", _levelCompletedDictionary);
        }

        /// <summary>
        /// The event is sent under the name LevelQuit, with tileIndex stored under the key
        /// TileIndex alongside the level name and difficulty.
        /// </summary>
        public static void LevelRetreatAnalyticsEvent(string levelName, string difficultyName, int tileIndex)
        {
            _levelQuitDictionary["LevelName"] = levelName;
            _levelQuitDictionary["Difficulty"] = difficultyName;
            _levelQuitDictionary["TileIndex"] = tileIndex;

            UnityEngine.Analytics.Analytics.CustomEvent("LevelQuit", _levelQuitDictionary);
        }

        public static void LevelStartAnalyticEvent(string levelName, string difficultyName)
        {
            _levelStartDictionary["LevelName"] = levelName;
            _levelStartDictionary["Difficulty"] = difficultyName;

            UnityEngine.Analytics.Analytics.CustomEvent("LevelStarted", _levelStartDictionary);
        }

        public static void QuestReplayAnalyticsEvent(string levelName, string difficultyName, int tileIndex)
        {
            _questReplayDictionary["LevelName"] = levelName;
            _questReplayDictionary["Difficulty"] = difficultyName;
            _questReplayDictionary["TileIndex"] = tileIndex;

            UnityEngine.Analytics.Analytics.CustomEvent("QuestReplay", _questReplayDictionary);
        }

        /// <summary>
        /// The tileCompleted argument is sent under the key TileIndex, the same key the quit and
        /// replay events use.
        /// </summary>
        public static void TileCompleteAnalyticEvent(string levelName, string difficultyName, int tileCompleted)
        {
            _tileCompleteDictionary["LevelName"] = levelName;
            _tileCompleteDictionary["Difficulty"] = difficultyName;
            _tileCompleteDictionary["TileIndex"] = tileCompleted;

            UnityEngine.Analytics.Analytics.CustomEvent("TileComplete", _tileCompleteDictionary);
        }

        public static void TileReplayAnalyticEvent(string levelName, string difficultyName, int tileIndex)
        {
            _tileReplayDictionary["LevelName"] = levelName;
            _tileReplayDictionary["Difficulty"] = difficultyName;
            _tileReplayDictionary["TileIndex"] = tileIndex;

            UnityEngine.Analytics.Analytics.CustomEvent("TileReplay", _tileReplayDictionary);
        }
    }
}
