/*
 * A serializable AI action entry that pairs an action type with a goal type and a movement
 * preference. All three are set in the inspector and are read-only at run time.
 */
using System;
using UnityEngine;

namespace SolroRel.AI
{
	[Serializable]
	public class AgentAction : IAgentAction
	{
		[SerializeField]
		private AgentActionType _actionType;

		[SerializeField]
		private GoalType _goalType;

		[SerializeField]
		private AgentMovePreference _movePreference;


		public AgentActionType ActionType
		{
			get { return _actionType; }
		}

		public GoalType GoalType
		{
			get { return _goalType; }
		}

		public AgentMovePreference MovePreference
		{
			get { return _movePreference; }
		}
	}
}
