using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
	/// <summary>
	/// Named pools of prefab instances, each with a maximum count; idle instances wait inactive
	/// under this object.
	/// </summary>
	public class GameObjectPoolMgr : TMonoSingleton<GameObjectPoolMgr>
	{
		private class Pool
		{
			public GameObject prefab;
			public int maxCount;
			public readonly List<GameObject> all = new List<GameObject>();
			public readonly Stack<GameObject> idle = new Stack<GameObject>();
		}

		private readonly Dictionary<string, Pool> m_Pools = new Dictionary<string, Pool>();
		// Instance -> its pool.
		private readonly Dictionary<GameObject, Pool> m_Owners = new Dictionary<GameObject, Pool>();

		/// <summary>
		/// Registers a pool once and makes initCount idle instances; later calls with the name do
		/// nothing.
		/// </summary>
		public void AddPool(string poolName, GameObject prefab, int maxCount, int initCount)
		{
			if (m_Pools.ContainsKey(poolName))
			{
				return;
			}
			if (prefab == null)
			{
				Log.e("AddPool {0}: no prefab", poolName);
				return;
			}

			Pool pool = new Pool();
			pool.prefab = prefab;
			pool.maxCount = maxCount;
			m_Pools.Add(poolName, pool);

			for (int i = 0; i < initCount && i < maxCount; i++)
			{
				GameObject go = Create(pool);
				go.SetActive(false);
				pool.idle.Push(go);
			}
		}

		/// <summary>
		/// An active instance, or null when the pool is unknown or all its instances are out.
		/// </summary>
		public GameObject Allocate(string poolName)
		{
			Pool pool;
			if (!m_Pools.TryGetValue(poolName, out pool))
			{
				return null;
			}

			GameObject go = null;
			while (go == null && pool.idle.Count > 0)
			{
				go = pool.idle.Pop();
			}
			if (go == null)
			{
				// Instances destroyed elsewhere no longer count.
				pool.all.RemoveAll(o => o == null);
				if (pool.all.Count >= pool.maxCount)
				{
					return null;
				}
				go = Create(pool);
			}
			go.SetActive(true);
			return go;
		}

		/// <summary>
		/// Deactivates the instance and keeps it for reuse; an object of no pool is destroyed.
		/// </summary>
		public void Recycle(GameObject go)
		{
			if (go == null)
			{
				return;
			}
			Pool pool;
			if (!m_Owners.TryGetValue(go, out pool))
			{
				Destroy(go);
				return;
			}

			go.SetActive(false);
			go.transform.SetParent(transform, false);
			if (!pool.idle.Contains(go))
			{
				pool.idle.Push(go);
			}
		}

		private GameObject Create(Pool pool)
		{
			GameObject go = Instantiate(pool.prefab, transform) as GameObject;
			pool.all.Add(go);
			m_Owners.Add(go, pool);
			return go;
		}
	}
}
