// Stand-in for Unity's UnityEngine (engine host): an animation state machine; keeps the parameters it is given.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

		public void SetInteger(string name, int value) { _parameters[name] = value; }
		public void SetBool(string name, bool value) { _parameters[name] = value; }
		public void SetTrigger(string name) { _parameters[name] = true; }
	}
}
