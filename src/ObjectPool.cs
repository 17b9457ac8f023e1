using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pool for each prefab: Spawn reuses a recycled instance or clones the prefab, and Recycle puts an
/// instance back. An object that no pool spawned is destroyed by Recycle.
/// </summary>
public static class ObjectPool
{
	static Dictionary<Component, List<Component>> pools = new Dictionary<Component, List<Component>>();
	static Dictionary<GameObject, Component> spawned = new Dictionary<GameObject, Component>();

	public static void CreatePool<T>(this T prefab) where T : Component
	{
		if (!pools.ContainsKey(prefab))
		{
			pools[prefab] = new List<Component>();
		}
	}

	public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		List<Component> pool;
		T obj;
		if (!pools.TryGetValue(prefab, out pool))
		{
			obj = Object.Instantiate(prefab);
		}
		else
		{
			// Instances destroyed with their scene are dropped.
			pool.RemoveAll(o => o == null);
			if (pool.Count > 0)
			{
				obj = (T)pool[0];
				pool.RemoveAt(0);
			}
			else
			{
				obj = Object.Instantiate(prefab);
				spawned[obj.gameObject] = prefab;
			}
		}

		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.gameObject.SetActive(true);
		return obj;
	}

	public static void Recycle<T>(this T obj) where T : Component
	{
		Component prefab;
		if (spawned.TryGetValue(obj.gameObject, out prefab))
		{
			pools[prefab].Add(obj);
			obj.gameObject.SetActive(false);
		}
		else
		{
			Object.Destroy(obj.gameObject);
		}
	}
}
