/*
 * Holds one player's index, allegiance and type, all fixed in the constructor, plus a Rewired
 * player index that can be changed later.
 */
using Rewired;

namespace SolroRel.PlayerData {
    public class Player : IPlayer {
        
        private readonly int _playerIndex;
        private readonly Allegiance _allegiance;
        private readonly PlayerType _type;

        /// <summary>
        /// Stays 0 until SetRewiredPlayerIndex is called.
        /// </summary>
        private int _rewiredPlayerIndex;

        public Player(int playerIndex, Allegiance allegiance, PlayerType type) {
            _playerIndex = playerIndex;
            _allegiance = allegiance;
            _type = type;
        }

        public int PlayerIndex => _playerIndex;

        public Allegiance Allegiance => _allegiance;

        public PlayerType Type => _type;

        public int RewiredPlayerIndex => _rewiredPlayerIndex;
        public void SetRewiredPlayerIndex(int rewiredIndex) {
            _rewiredPlayerIndex = rewiredIndex;
        }
        
    }
}
