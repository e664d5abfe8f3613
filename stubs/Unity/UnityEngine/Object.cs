// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform. A GameObject holds a Transform hierarchy and components; the
// engine loop in Engine.cs runs their messages. Positions are plain offsets from the parent
// (no rotation or scale in the sums): there is no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string objectName = "";

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) {
				Engine.KeepOnLoad(go);
			}
		}

		public static GameObject Instantiate(GameObject original) {
			return Engine.Clone(original, null);
		}

		public static GameObject Instantiate(GameObject original, Transform parent) {
			return Engine.Clone(original, parent);
		}

		public static T FindObjectOfType<T>() where T : Object {
			return Engine.FindObjectOfType(typeof(T)) as T;
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object x, Object y) {
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull) {
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) {
			return !(x == y);
		}

		public static implicit operator bool(Object exists) {
			return !IsNull(exists);
		}

		public override bool Equals(object other) {
			return other is Object o ? this == o : base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return name + " (" + GetType().Name + ")";
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal int order;
		readonly RectTransform rectTransform;

		/// <summary>
		/// This field accepts any string as a tag, while Unity throws when the tag is not defined
		/// in the project's tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			// Every GameObject gets a RectTransform, so GetComponent<RectTransform>() finds one on
			// any object here, while Unity gives null on an object that has a plain Transform.
			rectTransform = new RectTransform();
			rectTransform.owner = this;
			components.Add(rectTransform);
			Engine.Register(this);
		}

		public Transform transform { get { return rectTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				if (destroyed) {
					return false;
				}
				for (Transform t = rectTransform; t != null; t = t.parentTransform) {
					if (!t.owner.active) {
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value) {
			if (active == value) {
				return;
			}
			List<GameObject> before = Engine.ActiveSubtree(this);
			active = value;
			Engine.ActiveChanged(before, Engine.ActiveSubtree(this));
		}

		public T GetComponent<T>() {
			return (T)(object)FindComponent(typeof(T));
		}

		internal Component FindComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() {
			foreach (GameObject go in Engine.Subtree(this)) {
				if (go.activeInHierarchy) {
					Component c = go.FindComponent(typeof(T));
					if (c != null) {
						return (T)(object)c;
					}
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() {
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.Subtree(this)) {
				if (includeInactive || go.activeInHierarchy) {
					foreach (Component c in go.components) {
						if (c is T t) {
							found.Add(t);
						}
					}
				}
			}
			return found.ToArray();
		}

		public T GetComponentInParent<T>() {
			for (Transform t = rectTransform; t != null; t = t.parentTransform) {
				if (t.owner.activeInHierarchy) {
					Component c = t.owner.FindComponent(typeof(T));
					if (c != null) {
						return (T)(object)c;
					}
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type needed in new[] { require.m_Type0, require.m_Type1 }) {
					if (needed != null && FindComponent(needed) == null) {
						AddComponent(needed);
					}
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		internal void Attach(Component c) {
			c.owner = this;
			components.Add(c);
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public override string name {
			get { return owner != null ? owner.name : base.name; }
			set {
				if (owner != null) {
					owner.name = value;
				} else {
					base.name = value;
				}
			}
		}

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			// The setter only stores the flag and sends nothing itself, while Unity's setter also
			// calls OnEnable or OnDisable on a script whose object is active.
			set { isEnabled = value; }
		}

		public bool isActiveAndEnabled {
			get { return isEnabled && owner != null && owner.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine) {
			Engine.StopCoroutine(this, routine);
		}

		public void StopCoroutine(IEnumerator routine) {
			Engine.StopCoroutine(this, routine);
		}
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value); }
		}

		/// <summary>
		/// Keeps the world position, as Unity's parent setter does.
		/// </summary>
		public void SetParent(Transform parent) {
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays) {
			if (parent == parentTransform) {
				return;
			}
			for (Transform p = parent; p != null; p = p.parentTransform) {
				if (p == this) {
					Debug.LogError("Cannot set the parent of '" + name + "' to itself or to one of its children");
					return;
				}
			}
			Vector3 world = position;
			List<GameObject> before = Engine.ActiveSubtree(owner);
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = parent;
			if (parent != null) {
				parent.children.Add(this);
			}
			if (worldPositionStays) {
				position = world;
			}
			Engine.ActiveChanged(before, Engine.ActiveSubtree(owner));
		}

		public void SetAsFirstSibling() {
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
				parentTransform.children.Insert(0, this);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation {
			// Rotations combine by adding Euler angles axis by axis, which gives the same result
			// as Unity's quaternion product only when the parent and local rotations turn about a
			// single shared axis.
			get { return parentTransform == null ? localRotation : Quaternion.Euler(parentTransform.rotation.eulerAngles + localRotation.eulerAngles); }
			set { localRotation = parentTransform == null ? value : Quaternion.Euler(value.eulerAngles - parentTransform.rotation.eulerAngles); }
		}
	}

	/// <summary>
	/// Every GameObject's transform. The anchored position is the local position's x and y.
	/// </summary>
	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2(100, 100);

		public Vector2 anchoredPosition {
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector3 anchoredPosition3D {
			get { return localPosition; }
			set { localPosition = value; }
		}
	}
}
