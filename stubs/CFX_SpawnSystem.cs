// Stand-in for the effects pool add-on: copies of a prefab made ahead and handed out again.
using System.Collections.Generic;
using UnityEngine;

public static class CFX_SpawnSystem {
	static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	public static void PreloadObject(GameObject prefab, int count) {
		for (int i = 0; i < count; i++) Make(prefab);
	}

	/// <summary>The next inactive copy, made when none is free.</summary>
	public static GameObject GetNextObject(GameObject prefab, bool activateObject = true) {
		GameObject next = Pool(prefab).Find(o => !o.activeSelf) ?? Make(prefab);
		if (activateObject) next.SetActive(true);
		return next;
	}

	static List<GameObject> Pool(GameObject prefab) {
		List<GameObject> pool;
		if (!pools.TryGetValue(prefab, out pool)) pools[prefab] = pool = new List<GameObject>();
		pool.RemoveAll(o => !o);
		return pool;
	}

	static GameObject Make(GameObject prefab) {
		GameObject copy = Object.Instantiate(prefab);
		copy.SetActive(false);
		Pool(prefab).Add(copy);
		return copy;
	}
}
