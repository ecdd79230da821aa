using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SolroRel.AI;
using UnityEngine;

namespace CharacterData
{
	public class ArtificialIntelligenceData : ScriptableObject, IArtificialIntelligenceData
	{
		[SerializeField]
		private List<AgentAction> _aimedAgentActions = new List<AgentAction>();

		[SerializeField]
		private List<AITarget> _defensiveTargets = new List<AITarget>();

		[SerializeField]
		private float _defensiveThreshold;

		[SerializeField]
		private List<AgentAction> _movementAgentActions = new List<AgentAction>();

		[SerializeField]
		private List<AITarget> _neutralTargets = new List<AITarget>();

		[SerializeField]
		private List<AITarget> _offensiveTargets = new List<AITarget>();

		[SerializeField]
		private float _offensiveThreshold;


		public ReadOnlyCollection<IAgentAction> AimedAgentActions
		{
			get { return _aimedAgentActions.Cast<IAgentAction>().ToList().AsReadOnly(); }
		}

		public ReadOnlyCollection<AITarget> DefensiveTargets
		{
			get { return _defensiveTargets.AsReadOnly(); }
		}

		public float DefensiveThreshold
		{
			get { return _defensiveThreshold; }
		}

		public ReadOnlyCollection<IAgentAction> MovementAgentActions
		{
			get { return _movementAgentActions.Cast<IAgentAction>().ToList().AsReadOnly(); }
		}

		public ReadOnlyCollection<AITarget> NeutralTargets
		{
			get { return _neutralTargets.AsReadOnly(); }
		}

		public ReadOnlyCollection<AITarget> OffensiveTargets
		{
			get { return _offensiveTargets.AsReadOnly(); }
		}

		public float OffensiveThreshold
		{
			get { return _offensiveThreshold; }
		}
	}
}
