using System.Collections.Generic;
using UnityEngine;

namespace Pooling {
	/// <summary>The pool class is the main handler of the pool system
	/// 
	/// <para>It's a static class that handles the logging of Pool Sets
	/// from multiple prefabs and the allocation of new objects in the
	/// Scene</para>
	/// </summary>
	public class Pool {

		/// <summary>
		/// One pool per prefab asset, keyed by the prefab itself.
		/// </summary>
		private static Dictionary<GameObject, GameObjectPool> sets = new Dictionary<GameObject, GameObjectPool>();

		/// <summary>Clear the Pool variables
		/// 
		/// <para> Requires Manual call </para>
		/// </summary>
		public static void Clear() {
			// Only forgets the pools: pooled objects and the PoolSystem holders stay in the scene.
			sets.Clear();

			sets = new Dictionary<GameObject, GameObjectPool>();
		}

		/// <summary>Register a prefab to a new pool Set
		/// 
		/// <para> prefab - is the prefab to be spawned </para>
		/// /// <para> initialSize - number of objects made when pool created </para>
		/// /// <para> growStepSize - number of objects made when the pool grows </para>
		/// </summary>
		/// <returns>returns the pooled prefab object, can use instead of bulky GameObject.Find</returns>
		public static GameObject Register(GameObject prefab, int initialSize, int growStepSize) {
			// The pool and its objects are built before Add, so registering the same prefab twice
			// instantiates objects and then throws ArgumentException.
			GameObjectPool pool = new GameObjectPool(prefab, initialSize, growStepSize);

			sets.Add(prefab, pool);
			return pool.prefab;
		}

		/// <summary>Set the given prefab pool to grow numberOfObjects <number>
		/// </summary>
		public static void Grow(GameObject prefab, int numberOfObjects) {
			// Using a prefab that was never registered throws KeyNotFoundException, here and in
			// Get and ReleaseAll.
			sets[prefab].GrowPool(numberOfObjects);
		}

		/// <summary>Get prefab from pool, returns instantiation
		///
		/// <para>if no objects are left, pool will grab objects from bin</para>
		/// </summary>
		public static GameObject Get(GameObject prefab) {
			return Get(prefab, null);
		}

		/// <summary>Get prefab from pool, returns instantiation, transform, parent flag
		///
		/// <para>if no objects are left, pool will grab objects from bin</para>
		/// <para>info.transform - has transform values, check hasPos, hasRot, and parent</para>
		/// </summary>
		public static GameObject Get(GameObject prefab, PoolSpawnInfo info) {

			return sets[prefab].Get(info);
		}

		/// <summary>Releases <prefab> back into the pool  /// </summary>
		public static void Release(GameObject obj) {

			// The pool is found through PoolReference.prefabReference. An object without
			// PoolReference makes this throw.
			GameObjectPool pool = sets[obj.GetComponent<PoolReference>().prefabReference];
			
			pool.Release(obj);
		}

		public static void Release(GameObject obj, float delay) {

			GameObjectPool pool = sets[obj.GetComponent<PoolReference>().prefabReference];
			
			pool.Release(obj, delay);
		}
		/// <summary>Release all active objects of this pool  /// </summary>
		public static void ReleaseAll(GameObject prefab) {
			GameObjectPool pool = sets[prefab];
			
			pool.ReleaseAll();
		}

		/// <summary>Releases all active pools in the scene
		///
		/// <para>Pools that are inactive return at no cost</para>
		/// </summary>
		public static void ReleaseAll() {
			foreach(GameObject key in sets.Keys) {
				sets[key].ReleaseAll();
			}
		}

		/// <summary>Returns true if the passed in gameobject is a valid pool reference
		///
		/// <para>should be gameObject that was spawned by pool</para>
		/// </summary>
		/// <param name="obj"></param>
		public static bool IsManagedByPool(GameObject obj) {
			// Linear over all pools, and Stack.Contains is linear in the number of available
			// objects.
			foreach(GameObjectPool pool in sets.Values) {
				if(pool.Contains(obj)) return true;
			}

			return false;
		}

		/// <summary>The GameObject Pool is a child object of the pool class
		/// 
		/// <para>This is the set managed by the pool, all requests of
		/// the prefab go here instead</para>
		/// </summary>
		public class GameObjectPool {

            public GameObject prefab;

			/// <summary>
			/// available holds inactive objects ready for Get; inUse holds objects handed out and
			/// not yet released.
			/// </summary>
			private Stack<GameObject> available = new Stack<GameObject>();
            private HashSet<GameObject> inUse = new HashSet<GameObject>();
            /// <summary>How many times each object was handed out, so a delayed release can tell a
            /// later use apart.</summary>
            private Dictionary<GameObject, int> timesTaken = new Dictionary<GameObject, int>();

            private int growStepSize;

			public Transform parent;

			/// <summary>constructor method of the pool set</summary>
			public GameObjectPool(GameObject prefab, int initialSize, int growStepSize) {
                this.growStepSize = growStepSize;
				this.prefab = prefab;
				
				// The prefab asset itself must carry a PoolReference.
				this.prefab.GetComponent<PoolReference>().prefabReference = prefab;

				// All pools share one root found by the name "PoolSystem". Each pool gets a child
				// named after its prefab.
				GameObject holder = GameObject.Find("PoolSystem");

				if(holder == null) holder = new GameObject("PoolSystem");
				
				parent = new GameObject(prefab.name).transform;
				parent.SetParent(holder.transform);

				if (!prefab) {
					Debug.LogError("ERROR! Could not load " + prefab.name + ".");
				}

				GrowPool(initialSize);
			}

			/// <summary>Grows the pool by the step amount
			/// </summary>
			public void GrowPool() {
				GrowPool(growStepSize);
			}

			/// <summary>Grows the pool by the passed in amount
			/// 
			/// <para>Note: Try to grow the pool before calling a bunch of gets if you know how much you might need!</para>
			/// </summary>
			public void GrowPool(int numberOfObjects) {
				// A zero or negative count adds nothing. Every new object starts inactive under
				// the pool's parent.
				for(; numberOfObjects > 0; numberOfObjects--) {
					GameObject obj = GameObject.Instantiate(prefab);
					obj.GetComponent<PoolReference>().prefabReference = prefab;

					obj.transform.SetParent(parent);

					obj.SetActive(false);

					available.Push(obj);
				}
			}

            /// <summary> Gets a managed object from the pool, make it once if needed</summary>
            public GameObject Get(PoolSpawnInfo info = null) {
                // An empty pool grows by growStepSize. If that is 0 or less, Pop throws
                // InvalidOperationException.
                if (available.Count < 1) {
                    GrowPool();
                }

                GameObject obj = available.Pop();
                inUse.Add(obj);
                int taken;
                timesTaken.TryGetValue(obj, out taken);
                timesTaken[obj] = taken + 1;

				if(info != null) {
					// The parent is set first. Position and rotation are world-space, so the final
					// pose matches info whatever the parent.
					if(info.parent) obj.transform.parent = info.transform;

					if(info.hasPosition) obj.transform.position = info.position;

					if(info.hasRotation) obj.transform.rotation = info.rotation;
				}

                if (obj == null) {
                    Debug.LogError("Object " + prefab.name + " is destroyed but still in pool");
                }

                // Activated last, so OnEnable sees the final parent and pose.
                obj.SetActive(true);

                return obj;
            }

			/// <summary>
			/// The coroutine runs on Game.singleton rather than on obj, so deactivating obj does
			/// not stop the timer.
			/// </summary>
			public void Release(GameObject obj, float delay) {
				Game.singleton.StartCoroutine(ReleaseDelayed(obj, delay));
			}

            public void ReleaseAll() {
                // Copied first because Release removes from inUse, which would break the foreach.
                List<GameObject> toRelease = new List<GameObject>();

                foreach (var obj in inUse) {
                    toRelease.Add(obj);
                }

				foreach(var obj in toRelease) {
					Release(obj);
				}
            }

			System.Collections.IEnumerator ReleaseDelayed(GameObject obj, float delay) {
				int taken, takenNow;
				timesTaken.TryGetValue(obj, out taken);
				yield return new WaitForSeconds(delay);
				// An object released and handed out again meanwhile belongs to its new user.
				timesTaken.TryGetValue(obj, out takenNow);
				if (takenNow == taken) Release(obj);
			}

			/// <summary>Releases a gameobject from the pool set to be reused later
			/// 
			/// <para>Returns a gameobject to pool <paramref name="obj"></paramref></para>
			/// </summary>

			public void Release(GameObject obj) {
                // Objects that belong to neither set are logged and left untouched.
                if (!inUse.Contains(obj) && !available.Contains(obj)) {
                    Debug.LogError("Gameobject " + obj + " is NOT managed by this (" + prefab.name + ") Pool! Invalid Release call.");
                    return;
                }
                // An object already back in the pool (not in use) stays there once, so no two Gets share it.
                if (!inUse.Contains(obj)) return;
				
				var reference = obj.GetComponent<PoolReference>();
				// The handler runs once before deactivation, then is reset so the next spawn
				// starts with none.
				reference.willReleaseHandler();
				reference.willReleaseHandler = () => {};
				

                inUse.Remove(obj);

                if (obj != null) {
                    obj.SetActive(false);
                    // Released objects go to the scene root, not back under the pool's parent.
                    obj.transform.SetParent(null);
                }

                available.Push(obj);
			}
			/// <summary>Returns whether <paramref name="obj"></paramref> belongs to this pool</summary>

			public bool Contains(GameObject obj) {
				return available.Contains(obj) || inUse.Contains(obj);
			}
		}
	}
}
