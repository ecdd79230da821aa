using System.Collections.Generic;
using System.Linq;
using SolroRel.Units;

namespace SolroRel.UnitGroups
{
    /// <summary>
    /// Combat objects that activate together on one turn order token.
    /// </summary>
    public class UnitGroup
    {
        private readonly UnitGroupType _type;
        private readonly List<CombatObject> _members;
        private readonly IPlayer _player;

        public UnitGroup(UnitGroupType type, IEnumerable<CombatObject> members)
        {
            _type = type;
            _members = members.ToList();
            _player = _members[0].Player;

            foreach (var member in _members)
                member.UnitGroup = this;
        }

        public UnitGroupType Type
        {
            get { return _type; }
        }

        public IPlayer Player
        {
            get { return _player; }
        }

        /// <summary>
        /// Members still in play that have not activated this round.
        /// </summary>
        public int NonActivatedMemberCount
        {
            get { return _members.Count(member => member && member.IsValidTarget && !member.HasActivatedThisRound); }
        }

        public bool GroupIsActive
        {
            get { return _members.Any(member => member && member.Active); }
        }

        /// <summary>
        /// A group counts as selected while any member is selected or under the mouse.
        /// </summary>
        public bool GroupIsSelected
        {
            get { return _members.Any(member => member && (member.Selected || member.MouseOver)); }
        }

        /// <summary>
        /// Lets every member redraw its group highlight after one of them changed state.
        /// </summary>
        public void UpdateGroupState()
        {
            foreach (var member in _members)
            {
                if (member)
                    member.OnStatChange();
            }
        }
    }
}
