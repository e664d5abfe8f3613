using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses copies of prefabs. Spawn takes an inactive copy of the prefab from its pool, or makes a
/// new one, and shows it under the parent. Recycle hides a spawned copy and puts it back in its
/// prefab's pool. A copy keeps its state between uses.
/// </summary>
public static class ObjectPoolExtensions {

	// Inactive copies waiting for reuse, by prefab.
	private static Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>> ();
	// Copies out of the pool, with the prefab each was made from.
	private static Dictionary<GameObject, GameObject> spawnedObjects = new Dictionary<GameObject, GameObject> ();

	public static GameObject Spawn (this GameObject prefab, Transform parent) {
		List<GameObject> list;
		GameObject obj = null;
		if (pooledObjects.TryGetValue (prefab, out list)) {
			// Copies destroyed with a scene are skipped.
			while (obj == null && list.Count > 0) {
				obj = list [list.Count - 1];
				list.RemoveAt (list.Count - 1);
			}
		}
		if (obj != null) {
			obj.transform.SetParent (parent);
		} else {
			obj = Object.Instantiate (prefab, parent);
		}
		obj.SetActive (true);
		spawnedObjects [obj] = prefab;
		return obj;
	}

	/// <summary>
	/// An object that is not a spawned copy is only deactivated.
	/// </summary>
	public static void Recycle (this GameObject obj) {
		GameObject prefab;
		if (spawnedObjects.TryGetValue (obj, out prefab)) {
			spawnedObjects.Remove (obj);
			List<GameObject> list;
			if (!pooledObjects.TryGetValue (prefab, out list)) {
				list = new List<GameObject> ();
				pooledObjects [prefab] = list;
			}
			list.Add (obj);
		}
		obj.SetActive (false);
	}

	public static void Recycle<T> (this T obj) where T : Component {
		Recycle (obj.gameObject);
	}
}
