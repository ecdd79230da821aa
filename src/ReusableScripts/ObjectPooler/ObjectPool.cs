using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ReusableScripts.ObjectPooler
{
	//Type parameter, specifies which script this pool is made for
	public abstract class ObjectPool<T> : ReusableScripts.MonoBehaviours.AutoGeneratingSingletonMonoBehaviour<T> where T : MonoBehaviour
	{
		private GameObject _pooledObjectPrefab;
		private List<GameObject> _pooledObjects;

		public abstract Transform ActiveParent
		{
			get;
			set;
		}

		//Wether or not the buffer can grow beyond it's initial size,
		//i.e. create more objects when you need them
		protected abstract bool _grow
		{
			get;
		}

		//The maximum number of objects the pool can make,
		//0 being unlimnited
		protected abstract int _max
		{
			get;
		}

		//The initial number of objects in the pool
		protected abstract int _min
		{
			get;
		}

		protected GameObject _PooledObjectPrefab
		{
			get { return _pooledObjectPrefab; }
			set
			{
				_pooledObjectPrefab = value;
				// Setting the prefab immediately creates _min new copies, and setting it again
				// adds another _min without clearing earlier ones.
				BufferPrefabPool();
			}
		}
		protected List<GameObject> _PooledObjects
		{
			get { return _pooledObjects; }
		}

		public virtual GameObject[] GetAllActivePooledObjects()
		{
			// Uses activeInHierarchy, so an object stays "in use" while active, and also counts as
			// available whenever a parent is inactive.
			return _pooledObjects.Where<GameObject>(x => x.activeInHierarchy).ToArray();
		}

		public virtual GameObject[] GetAllInactivePooledObjects()
		{
			return _pooledObjects.Where<GameObject>(x => !x.activeInHierarchy).ToArray();
		}

		public virtual GameObject GetPooledObject()
		{
			//Grab the first game object taht isn't active
			GameObject availablePooledObject = _pooledObjects.FirstOrDefault(x => !x.activeInHierarchy);

			//If we actually found an available object then send it back out
			if (availablePooledObject != null)
			{
				// Handed-out objects are only reparented, never activated here; callers must call
				// SetActive(true) or the same object is returned again.
				PlacePooledObjectAsChildOfActiveParent(availablePooledObject);
				return availablePooledObject;
			}

			// A _max of 0 means no limit, so the pool is never at max then.
			bool isAtMax = _max == 0 ? false : _pooledObjects.Count >= _max;

			//If we did not find an available object and the pool is allowed
			//to grow and isn't currently at it's maximum size then create the
			//new object, return it, and store it in the pool going forward
			if (_grow && !isAtMax)
			{
				availablePooledObject = CreatePooledObject();
				PlacePooledObjectAsChildOfActiveParent(availablePooledObject);
				return availablePooledObject;
			}

			//We did not find an available object and the pool
			//wasn't allowed to grow or is at it's maximum size
			//so return nothing object(s)
			return null;
		}

		public virtual GameObject[] GetPooledObject(int amount)
		{
			//Grab as many inactive pooled objects as are available (and are wanted)
			List<GameObject> availablePooledObjects = _pooledObjects.Where<GameObject>(x => !x.activeInHierarchy).Take(amount).ToList();

			//If we have enough objects to match the amount we need then return them
			if (availablePooledObjects.Count >= amount)
			{
				PlacePooledObjectAsChildOfActiveParent(availablePooledObjects);
				return availablePooledObjects.ToArray();
			}

			// Stops as soon as the pool hits _max or growth is off, so the result can hold fewer
			// than amount objects, possibly none.
			while (!(_max == 0 ? false : _pooledObjects.Count >= _max) && _grow && availablePooledObjects.Count < amount)
			{
				GameObject pooledObject = CreatePooledObject();
				// New objects come back active from Instantiate when the prefab is active, which
				// marks them as taken.
				pooledObject.transform.SetParent(ActiveParent);
				availablePooledObjects.Add(pooledObject);
			}

			PlacePooledObjectAsChildOfActiveParent(availablePooledObjects);
			return availablePooledObjects.ToArray();
		}

		//Initializes the pool
		protected override void AdvancedAwake()
		{
			base.AdvancedAwake();

			// Capacity is only a preallocation hint; a fixed pool with a limit reserves _max slots
			// up front.
			_pooledObjects = _grow || _max == 0 ? new List<GameObject>() : new List<GameObject>(_max);
		}

		//Makes a new instance of the "PooledObjectPrefab"
		//and adds it to the collection before returning it
		protected virtual GameObject CreatePooledObject()
		{
			GameObject pooledObject = GameObject.Instantiate(_pooledObjectPrefab);
			_pooledObjects.Add(pooledObject);
			// The prefab must carry a PooledObject<T> component, or setting Pooler throws.
			PooledObject<T> pooledScript = pooledObject.GetComponent<PooledObject<T>>();
			pooledScript.Pooler = this;
			return pooledObject;
		}

		//Creates the initial pooled objects and deactivates them
		private void BufferPrefabPool()
		{
			for (int i = 0; i < _min; i++)
			{
				GameObject pooledObject = CreatePooledObject();
				// Buffered copies start inactive under the pool, so GetPooledObject sees them as
				// available.
				pooledObject.SetActive(false);
				pooledObject.transform.SetParent(transform);
			}
		}

		//Places provided pooled objects on the active parent
		private void PlacePooledObjectAsChildOfActiveParent(GameObject pooledObject)
		{
			pooledObject.transform.SetParent(ActiveParent);
		}

		private void PlacePooledObjectAsChildOfActiveParent(GameObject[] pooledObjects)
		{
			foreach (GameObject pooledObject in pooledObjects)
			{
				PlacePooledObjectAsChildOfActiveParent(pooledObject);
			}
		}

		private void PlacePooledObjectAsChildOfActiveParent(List<GameObject> pooledObjects)
		{
			foreach (GameObject pooledObject in pooledObjects)
			{
				PlacePooledObjectAsChildOfActiveParent(pooledObject);
			}
		}
	}
}
