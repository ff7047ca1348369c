// Stand-in for Path-o-logical Games' PoolManager: PoolManager.Pools, SpawnPool, PrefabPool.
// A SpawnPool component registers itself under its poolName (or, if that is empty, its GameObject's name) and is
// forgotten when destroyed. Spawn(prefabName) hands back a despawned instance of that prefab if one is waiting,
// otherwise instantiates a new one; either way the instance is parented under the pool before it is activated.
// Despawn deactivates an instance and keeps it in the pool for the next Spawn.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly List<SpawnPool> pools = new List<SpawnPool>();

		public SpawnPool this[string poolName]
		{
			get
			{
				foreach (SpawnPool pool in pools)
					if (pool != null && pool.PoolName == poolName)
						return pool;
				throw new KeyNotFoundException("PoolManager: no pool named " + poolName);
			}
		}

		internal void Add(SpawnPool pool)
		{
			if (!pools.Contains(pool))
				pools.Add(pool);
		}

		internal void Remove(SpawnPool pool)
		{
			pools.Remove(pool);
		}
	}

	[System.Serializable]
	public class PrefabPool
	{
		public Transform prefab;
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

		readonly List<Transform> spawned = new List<Transform>();
		readonly List<Transform> despawned = new List<Transform>();
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		internal string PoolName
		{
			get { return string.IsNullOrEmpty(poolName) ? gameObject.name : poolName; }
		}

		void Awake()
		{
			PoolManager.Pools.Add(this);
		}

		void OnDestroy()
		{
			PoolManager.Pools.Remove(this);
		}

		public Transform Spawn(string prefabName)
		{
			Transform prefab = null;
			foreach (PrefabPool option in _perPrefabPoolOptions)
				if (option != null && option.prefab != null && option.prefab.name == prefabName)
					prefab = option.prefab;
			if (prefab == null)
			{
				Debug.LogError("SpawnPool " + PoolName + ": no prefab named " + prefabName);
				return null;
			}

			despawned.RemoveAll(x => x == null);
			Transform instance = despawned.Find(x => prefabOf[x] == prefab);
			if (instance != null)
			{
				despawned.Remove(instance);
			}
			else
			{
				bool prefabActive = prefab.gameObject.activeSelf;
				if (prefabActive) prefab.gameObject.SetActive(false);
				GameObject copy = (GameObject)Object.Instantiate(prefab.gameObject);
				if (prefabActive) prefab.gameObject.SetActive(true);
				copy.name = prefab.name + (prefabOf.Count + 1).ToString("000");
				instance = copy.transform;
				prefabOf[instance] = prefab;
			}
			instance.parent = transform;
			spawned.Add(instance);
			instance.gameObject.SetActive(true);
			return instance;
		}

		public void Despawn(Transform instance)
		{
			if (instance == null || !spawned.Remove(instance))
			{
				Debug.LogWarning("SpawnPool " + PoolName + ": " + (instance == null ? "null" : instance.name) + " is not a spawned instance of this pool");
				return;
			}
			instance.gameObject.SetActive(false);
			instance.parent = transform;
			despawned.Add(instance);
		}

		public void DespawnAll()
		{
			foreach (Transform instance in spawned.ToArray())
				if (instance != null)
					Despawn(instance);
			spawned.Clear();
		}
	}
}
