using UnityEngine;

namespace ReusableScripts.ObjectPooler
{
	//Private fields not exposed to unitty editor in this class because they are accessed only through the pool
	public abstract class PooledObject<T> : ReusableScripts.MonoBehaviours.AdvancedMonoBehaviour where T : MonoBehaviour
	{
		private ObjectPool<T> _pooler;

		//Don't do anything that requiers the specefic pooled object's state, that'll be handled by the subclass
		protected abstract void PostDeactivation();
		protected abstract void PreDeactivation();

		public ObjectPool<T> Pooler
		{
			//The pool object sets this when it creates the object
			set
			{
				//Only assign the pooler object publicly once
				if (_pooler == null)
				{
					_pooler = value;
				}
			}
		}

		protected void DeactivateObject()
		{
			// The order matters: PreDeactivation runs while the object is still active and under
			// its user's parent, and PostDeactivation runs after it is back in the pool.
			PreDeactivation();
			// Requires Pooler to have been set; objects not created by a pool have no pooler here.
			transform.SetParent(_pooler.transform);
			gameObject.SetActive(false);
			PostDeactivation();
		}
	}
}
