using UnityEngine;

/// <summary>
/// Base of the scene's one-of-a-kind controllers. Awake registers the object as the instance; an
/// Instance read before any Awake finds the scene's one.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	protected static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T> ();
			}
			return instance;
		}
	}

	protected virtual void Awake () {
		instance = this as T;
	}
}
