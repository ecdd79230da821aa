using System.Collections;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.Combat {
	/// <summary>
	/// One step of the combat queue. It begins, waits its delay before resolving, resolves, then
	/// waits its delay after resolving; effects set those delays while it begins and resolves.
	/// </summary>
	public abstract class CombatAction {
		public ISquareScript[] targetSquares = new ISquareScript[0];

		private readonly ICombatObject _source;
		private float _delayBeforeResolve;
		private float _delayAfterResolve;

		protected CombatAction(ICombatObject source) {
			_source = source;
		}

		public ICombatObject Source {
			get {
				return _source;
			}
		}

		public void SetDelayBeforeResolve(float delay) {
			_delayBeforeResolve = delay;
		}

		public void SetDelayAfterResolve(float delay) {
			_delayAfterResolve = delay;
		}

		public IEnumerator Run() {
			Begin();

			if (_delayBeforeResolve > 0)
				yield return new WaitForSeconds(_delayBeforeResolve);

			Resolve();

			if (_delayAfterResolve > 0)
				yield return new WaitForSeconds(_delayAfterResolve);
		}

		protected virtual void Begin() { }

		protected abstract void Resolve();
	}
}
