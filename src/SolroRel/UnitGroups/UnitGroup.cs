using System.Collections.Generic;
using System.Linq;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.UnitGroups
{
    /// <summary>
    /// Combat objects that activate together on one turn order token. A squad is led by its highest
    /// ranked member: when the squad's turn comes the leader calls the rally, and when the leader dies its
    /// Insignificant members scatter.
    /// </summary>
    public class UnitGroup
    {
        private readonly UnitGroupType _type;
        private readonly List<CombatObject> _members;
        private readonly IPlayer _player;
        private readonly UnitScript _leader;

        public UnitGroup(UnitGroupType type, IEnumerable<CombatObject> members)
        {
            _type = type;
            _members = new List<CombatObject>();
            AddMembers(members);
            _player = _members[0].Player;

            if (_type == UnitGroupType.Squad)
            {
                _leader = _members.OfType<UnitScript>().OrderByDescending(member => member.Rank).First();
                _leader.OnUnitDied += LeaderHasDied;
            }
        }

        public void AddMembers(IEnumerable<CombatObject> members)
        {
            foreach (var member in members)
            {
                _members.Add(member);
                member.UnitGroup = this;
            }
        }

        public bool HasLivingLeader
        {
            get { return _leader != null && _leader.IsValidTarget; }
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
        /// The squad's leader, while alive, calls the rally and the other members are rallied; other groups
        /// have no leader.
        /// </summary>
        public void Rally()
        {
            if (!HasLivingLeader)
                return;

            Debug.Log(string.Format("{0} calls a rally.", _leader.Name));
            _leader.CallRally();
            foreach (UnitScript member in LivingMembers.Where(member => member != _leader))
                member.WasRallied();
        }

        private void LeaderHasDied()
        {
            foreach (UnitScript member in LivingMembers)
            {
                member.SetScatterState(true);
                if (member.Scattering)
                    Debug.Log(string.Format("{0} scatters.", member.Name));
            }
        }

        private IEnumerable<UnitScript> LivingMembers
        {
            get { return _members.OfType<UnitScript>().Where(member => member && member.IsValidTarget); }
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
