// Stand-in for the Unity engine's player loop: object registry, the message lifecycle (Awake,
// Start, Update, OnGUI), coroutines, 2D trigger messages from the contacts a scene's stand-in for
// physics reports, animation clips with their events, scene loading with the serialized-field fill
// that Unity's deserializer leaves, and Instantiate. A host registers scene builders and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn {

	public static class Engine {
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly HashSet<GameObject> filledObjects = new HashSet<GameObject>();
		static readonly HashSet<(Type, string)> unset = new HashSet<(Type, string)>();
		static readonly Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
		static readonly List<Playback> playing = new List<Playback>();
		static Func<IEnumerable<(Collider2D, Collider2D)>> contacts;
		static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();
		static List<Component> loading;
		static string pendingScene;
		static string pressedLabel;
		static int order;

		internal static double time;
		internal static int frameCount;

		/// <summary>Every line the game logs through Debug, after it is written to standard error.</summary>
		public static event Action<string> Logged;

		public static int FrameCount { get { return frameCount; } }
		public static float GameTime { get { return (float)time; } }

		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>
		/// References the scene leaves empty (None in the editor): the fill after a scene load
		/// does not give them an object.
		/// </summary>
		public static void LeaveUnset(Type type, params string[] fields) {
			foreach (string field in fields) {
				unset.Add((type, field));
			}
		}

		/// <summary>
		/// The scene's stand-in for 2D physics: each frame it lists the pairs of colliders that
		/// overlap, and the engine sends OnTriggerEnter2D/Stay2D/Exit2D to both sides.
		/// </summary>
		public static void RegisterContacts(Func<IEnumerable<(Collider2D, Collider2D)>> source) {
			contacts = source;
		}

		/// <summary>
		/// An animation clip, played by Animator.Play under its state name: at each event's time the
		/// event's method is called, with its argument, on the behaviours of the Animator's object.
		/// </summary>
		public static void RegisterClip(string state, float length, params (float time, string method, object argument)[] events) {
			clips[state] = new Clip { Length = length, Events = events.OrderBy(e => e.time).ToList() };
		}

		/// <summary>Loads a scene at once (the start); SceneManager.LoadScene waits for the next frame.</summary>
		public static void LoadScene(string name) {
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in objects.ToList()) {
				if (!go.destroyed && go.transform.parent == null && !kept.Contains(go)) {
					Destroy(go);
				}
			}
			loading = new List<Component>();
			try {
				build();
				Fill(loading);
			} finally {
				List<Component> loaded = loading;
				loading = null;
				foreach (Component c in loaded) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && mb.owner.activeInHierarchy) {
						Awake(mb);
					}
				}
			}
		}

		internal static void RequestScene(string name) {
			pendingScene = name;
		}

		/// <summary>Runs one frame of 1/60 s game time times Time.timeScale.</summary>
		public static void Step() {
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			List<MonoBehaviour> current = behaviours.ToList();
			foreach (MonoBehaviour mb in current) {
				if (mb.awoken && !mb.started && Runs(mb)) {
					mb.started = true;
					Send(mb, "Start");
				}
			}
			// Contacts are checked once per frame here, while Unity steps 2D physics on its fixed
			// timestep, which can run zero or several times in one frame.
			Physics();
			// Only Start, Update and OnGUI are sent in a frame. Unlike Unity, no FixedUpdate or
			// LateUpdate message is called, and OnGUI runs once per frame, whereas Unity calls it
			// for each GUI event, at least for layout and repaint.
			foreach (MonoBehaviour mb in current) {
				if (mb.started && Runs(mb)) {
					Send(mb, "Update");
				}
			}
			foreach (Coroutine c in coroutines.ToList()) {
				if (!c.done && Ready(c)) {
					Advance(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
			Animate();
			LeanTween.Update();
			foreach (MonoBehaviour mb in current) {
				if (mb.started && Runs(mb)) {
					Send(mb, "OnGUI");
				}
			}
			pressedLabel = null;
			behaviours.RemoveAll(b => b.destroyed);
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < frames; i++) {
				Step();
			}
		}

		/// <summary>The OnGUI button with this label answers true once, in the next frame.</summary>
		public static void Press(string label) {
			pressedLabel = label;
		}

		internal static bool Pressed(string label) {
			if (pressedLabel != null && pressedLabel == label) {
				pressedLabel = null;
				return true;
			}
			return false;
		}

		/// <summary>Live components of a type (active ones only unless asked), in creation order.</summary>
		public static List<T> Live<T>(bool includeInactive = false) where T : Component {
			return Live(typeof(T), includeInactive).Cast<T>().ToList();
		}

		public static List<Component> Live(Type type, bool includeInactive = false) {
			return objects.Where(go => !go.destroyed && (includeInactive || go.activeInHierarchy))
				.SelectMany(go => go.components).Where(c => type.IsInstanceOfType(c)).ToList();
		}

		public static IEnumerable<GameObject> Objects { get { return objects.Where(go => !go.destroyed); } }

		public static string PathOf(GameObject go) {
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) {
				path = t.gameObject.name + "/" + path;
			}
			return path;
		}

		/// <summary>Forgets every object, scene, coroutine, tween and setting (a fresh start).</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToList()) {
				Destroy(go);
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			kept.Clear();
			scenes.Clear();
			filledObjects.Clear();
			unset.Clear();
			clips.Clear();
			playing.Clear();
			contacts = null;
			touching = new List<(Collider2D, Collider2D)>();
			loading = null;
			pendingScene = null;
			pressedLabel = null;
			time = 0;
			frameCount = 0;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			LeanTween.Clear();
			PlayerPrefs.Reload();
		}

		internal static void Log(string message) {
			Console.Error.WriteLine(message);
			Logged?.Invoke(message);
		}

		internal static void LogException(Exception e) {
			if (e is TargetInvocationException && e.InnerException != null) {
				e = e.InnerException;
			}
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- objects ----

		internal static void Register(GameObject go) {
			go.order = order++;
			objects.Add(go);
			if (loading != null) {
				loading.Add(go.transform);
			}
		}

		internal static void ComponentAdded(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				behaviours.Add(mb);
			}
			if (loading != null) {
				loading.Add(c);
			} else if (mb != null && mb.owner.activeInHierarchy) {
				Awake(mb);
			}
		}

		internal static void KeepOnLoad(GameObject go) {
			while (go.transform.parent != null) {
				go = go.transform.parent.gameObject;
			}
			kept.Add(go);
		}

		/// <summary>
		/// Objects are marked destroyed without any message, unlike Unity, which calls OnDisable
		/// and OnDestroy on the behaviours of a destroyed object, including when a scene load
		/// removes it.
		/// </summary>
		static void Destroy(GameObject root) {
			foreach (GameObject go in Subtree(root)) {
				go.destroyed = true;
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
			}
			foreach (Coroutine c in coroutines) {
				if (c.owner.destroyed) {
					c.done = true;
				}
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			kept.Remove(root);
		}

		internal static Object FindObjectOfType(Type type) {
			// When no active object carries the type, an inactive one is returned. Unity's
			// FindObjectOfType(Type) ignores inactive objects and returns null in that case.
			Component found = Live(type).FirstOrDefault() ?? Live(type, true).FirstOrDefault();
			return found;
		}

		internal static IEnumerable<GameObject> Subtree(GameObject root) {
			yield return root;
			foreach (Transform child in root.transform.children.ToList()) {
				foreach (GameObject go in Subtree(child.gameObject)) {
					yield return go;
				}
			}
		}

		internal static List<GameObject> ActiveSubtree(GameObject root) {
			return Subtree(root).Where(go => go.activeInHierarchy).ToList();
		}

		/// <summary>Wakes what became active and stops the coroutines of what became inactive.</summary>
		internal static void ActiveChanged(List<GameObject> before, List<GameObject> after) {
			HashSet<GameObject> wasActive = new HashSet<GameObject>(before);
			HashSet<GameObject> isActive = new HashSet<GameObject>(after);
			foreach (Coroutine c in coroutines) {
				if (wasActive.Contains(c.owner.owner) && !isActive.Contains(c.owner.owner)) {
					c.done = true;
				}
			}
			if (loading != null) {
				return;
			}
			foreach (GameObject go in after) {
				if (!wasActive.Contains(go)) {
					foreach (Component c in go.components.ToList()) {
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && go.activeInHierarchy) {
							Awake(mb);
						}
					}
				}
			}
		}

		static bool Runs(MonoBehaviour mb) {
			return !mb.destroyed && mb.enabled && mb.owner.activeInHierarchy;
		}

		/// <summary>
		/// Only Awake is sent. Unity also calls OnEnable right after Awake on an enabled behaviour,
		/// and OnDisable when it is deactivated; neither message is ever sent here.
		/// </summary>
		static void Awake(MonoBehaviour mb) {
			if (mb.awoken) {
				return;
			}
			mb.awoken = true;
			Send(mb, "Awake");
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string, Type), MethodInfo> messages = new Dictionary<(Type, string, Type), MethodInfo>();

		/// <summary>Calls the most-derived method of that name with no parameters, private or inherited.</summary>
		public static void Send(MonoBehaviour mb, string message) {
			Call(mb, message, null);
		}

		/// <summary>
		/// Calls the most-derived method of that name taking the argument (or nothing when it is
		/// null), private or inherited, if the behaviour has one; an exception is logged.
		/// </summary>
		static void Call(MonoBehaviour mb, string name, object argument) {
			Type type = mb.GetType();
			Type parameter = argument == null ? null : argument.GetType();
			MethodInfo method;
			if (!messages.TryGetValue((type, name, parameter), out method)) {
				for (Type t = type; t != null && method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameter == null ? Type.EmptyTypes : new[] { parameter }, null);
				}
				messages[(type, name, parameter)] = method;
			}
			if (method == null) {
				return;
			}
			try {
				// The method's return value is dropped. A Start declared as IEnumerator, which
				// Unity runs as a coroutine, is therefore never advanced past its creation here.
				method.Invoke(mb, argument == null ? null : new[] { argument });
			} catch (Exception e) {
				LogException(e);
			}
		}

		/// <summary>Calls the method on every live behaviour of the object, enabled or not.</summary>
		static void CallAll(GameObject go, string name, object argument) {
			foreach (Component c in go.components.ToList()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) {
					Call(mb, name, argument);
				}
			}
		}

		// ---- 2D trigger contacts ----

		/// <summary>
		/// Unity's physics step: a pair that starts to overlap gets OnTriggerEnter2D, one that goes
		/// on overlapping OnTriggerStay2D, one that stops (also by a collider going inactive)
		/// OnTriggerExit2D, each side with the other's collider. An object put away by an earlier
		/// message of the same step gets no more Enter or Stay.
		/// </summary>
		static void Physics() {
			if (contacts == null) {
				return;
			}
			List<(Collider2D, Collider2D)> now = contacts().ToList();
			HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>(now);
			HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(touching);
			touching = new List<(Collider2D, Collider2D)>();
			foreach ((Collider2D a, Collider2D b) in before) {
				if (!overlapping.Contains((a, b))) {
					Trigger(a, b, "OnTriggerExit2D");
					Trigger(b, a, "OnTriggerExit2D");
				}
			}
			foreach ((Collider2D a, Collider2D b) in now) {
				if (!Touches(a) || !Touches(b)) {
					continue;
				}
				string message = before.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				touching.Add((a, b));
				Trigger(a, b, message);
				if (Touches(a) && Touches(b)) {
					Trigger(b, a, message);
				}
			}
		}

		static bool Touches(Collider2D c) {
			return !c.destroyed && c.enabled && c.owner.activeInHierarchy;
		}

		/// <summary>Trigger messages reach every behaviour of the collider's object, enabled or not.</summary>
		static void Trigger(Collider2D self, Collider2D other, string message) {
			if (self.destroyed || !self.owner.activeInHierarchy) {
				return;
			}
			CallAll(self.owner, message, other);
		}

		// ---- animation clips ----

		sealed class Clip {
			public float Length;
			public List<(float time, string method, object argument)> Events;
		}

		sealed class Playback {
			public Animator Animator;
			public Clip Clip;
			public float Time;
			public int Next;
		}

		internal static void PlayClip(Animator animator, string state, float normalizedTime) {
			StopClip(animator);
			Clip clip;
			// A state the scene registered no clip for only changes the picture: nothing to play.
			if (clips.TryGetValue(state, out clip)) {
				float time = normalizedTime * clip.Length;
				playing.Add(new Playback { Animator = animator, Clip = clip, Time = time, Next = clip.Events.Count(e => e.time < time) });
			}
		}

		internal static void StopClip(Animator animator) {
			playing.RemoveAll(p => p.Animator == animator);
		}

		/// <summary>Advances the clips of active Animators by the frame's scaled time and fires their due events.</summary>
		static void Animate() {
			foreach (Playback p in playing.ToList()) {
				if (!playing.Contains(p) || p.Animator.destroyed || !p.Animator.isActiveAndEnabled) {
					continue;
				}
				p.Time += Time.deltaTime;
				while (p.Next < p.Clip.Events.Count && p.Clip.Events[p.Next].time <= p.Time + 1e-5f && playing.Contains(p)) {
					(float time, string method, object argument) e = p.Clip.Events[p.Next++];
					CallAll(p.Animator.owner, e.method, e.argument);
				}
				if (p.Time >= p.Clip.Length) {
					playing.Remove(p);
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) {
				return null;
			}
			if (!owner.owner.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine) {
			if (routine != null && routine.owner == owner) {
				routine.done = true;
			}
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine) {
			foreach (Coroutine c in coroutines) {
				if (c.owner == owner && c.routine == routine) {
					c.done = true;
				}
			}
		}

		static void Advance(Coroutine c) {
			c.frame = frameCount;
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				LogException(e);
				c.done = true;
				return;
			}
			c.current = c.routine.Current;
			WaitForSeconds wait = c.current as WaitForSeconds;
			if (wait != null) {
				c.resumeAt = time + wait.seconds;
			}
		}

		static bool Ready(Coroutine c) {
			if (c.frame >= frameCount) {
				return false;
			}
			if (c.current is WaitForSeconds) {
				return time >= c.resumeAt - 1e-6;
			}
			WaitUntil until = c.current as WaitUntil;
			if (until != null) {
				try {
					return until.predicate();
				} catch (Exception e) {
					LogException(e);
					c.done = true;
					return false;
				}
			}
			Coroutine other = c.current as Coroutine;
			if (other != null) {
				return other.done;
			}
			return true;
		}

		// ---- serialized fields ----

		static readonly Dictionary<Type, List<FieldInfo>> serialized = new Dictionary<Type, List<FieldInfo>>();
		static readonly Assembly standIn = typeof(Engine).Assembly;

		static bool IsUnityStruct(Type t) {
			return t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Color32) || t == typeof(Rect) || t == typeof(Quaternion);
		}

		static bool IsListType(Type t) {
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static Type ElementType(Type t) {
			return t.IsArray ? t.GetElementType() : IsListType(t) ? t.GetGenericArguments()[0] : null;
		}

		static bool IsPlainSerializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || IsUnityStruct(t) || typeof(Object).IsAssignableFrom(t)) {
				return true;
			}
			return !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
		}

		static bool IsSerializable(Type t) {
			Type element = ElementType(t);
			if (element != null) {
				return ElementType(element) == null && IsPlainSerializable(element);
			}
			return IsPlainSerializable(t);
		}

		/// <summary>The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
		static List<FieldInfo> SerializedFields(Type type) {
			List<FieldInfo> fields;
			if (serialized.TryGetValue(type, out fields)) {
				return fields;
			}
			fields = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t.Assembly != standIn; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsNotSerialized && IsSerializable(f.FieldType)) {
						fields.Add(f);
					}
				}
			}
			serialized[type] = fields;
			return fields;
		}

		/// <summary>
		/// Leaves the loaded objects as Unity's deserializer would: no serialized string, list or array
		/// null, every serializable class created, and every reference still null given an object of
		/// its own: the component already on the same GameObject, the scene's one instance for a
		/// Singleton, one on an ancestor, or a new child object carrying that type.
		/// </summary>
		static void Fill(List<Component> loaded) {
			Queue<Component> queue = new Queue<Component>(loaded);
			while (queue.Count > 0) {
				Component c = queue.Dequeue();
				if (c.GetType().Assembly != standIn && !c.destroyed) {
					FillFields(c, c.GetType(), c, queue, 0);
				}
			}
		}

		static void FillFields(object target, Type type, Component owner, Queue<Component> queue, int depth) {
			foreach (FieldInfo f in SerializedFields(type)) {
				if (unset.Contains((f.DeclaringType, f.Name))) {
					continue;
				}
				object value = f.GetValue(target);
				object filled = FillValue(f.FieldType, value, owner, f.Name, queue, depth);
				if (!ReferenceEquals(value, filled)) {
					f.SetValue(target, filled);
				}
			}
		}

		static object FillValue(Type t, object value, Component owner, string name, Queue<Component> queue, int depth) {
			if (t == typeof(string)) {
				return value ?? "";
			}
			if (t.IsArray) {
				Array array = (Array)value ?? Array.CreateInstance(t.GetElementType(), 0);
				for (int i = 0; i < array.Length; i++) {
					array.SetValue(FillValue(t.GetElementType(), array.GetValue(i), owner, name + i, queue, depth), i);
				}
				return array;
			}
			if (IsListType(t)) {
				IList list = (IList)value ?? (IList)Activator.CreateInstance(t);
				for (int i = 0; i < list.Count; i++) {
					list[i] = FillValue(t.GetGenericArguments()[0], list[i], owner, name + i, queue, depth);
				}
				return list;
			}
			if (typeof(Object).IsAssignableFrom(t)) {
				return value ?? Reference(t, owner, name, queue);
			}
			if (!t.IsPrimitive && !t.IsEnum && !IsUnityStruct(t) && depth < 7) {
				value = value ?? Activator.CreateInstance(t, true);
				FillFields(value, t, owner, queue, depth + 1);
			}
			return value;
		}

		static bool IsSingleton(Type t) {
			for (Type b = t.BaseType; b != null; b = b.BaseType) {
				if (b.IsGenericType && b.GetGenericTypeDefinition().Name == "Singleton`1" && b.GetGenericArguments()[0] == t) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Unity's deserializer leaves a reference that the scene does not assign as null. Here
		/// such a field gets an object unless LeaveUnset names it: a new asset, a component found
		/// nearby or a new child object.
		/// </summary>
		static Object Reference(Type t, Component owner, string name, Queue<Component> queue) {
			if (t.IsAbstract) {
				return null;
			}
			if (t == typeof(GameObject)) {
				return Child(owner, name).gameObject;
			}
			if (!typeof(Component).IsAssignableFrom(t)) {
				Object asset = (Object)Activator.CreateInstance(t, true);
				asset.name = name;
				return asset;
			}
			Component same = owner.gameObject.FindComponent(t);
			if (same != null) {
				return same;
			}
			if (IsSingleton(t)) {
				Component one = Live(t, true).FirstOrDefault();
				if (one != null) {
					return one;
				}
			}
			int made = 0;
			for (Transform p = owner.transform.parent; p != null; p = p.parent) {
				Component above = p.gameObject.FindComponent(t);
				if (above != null) {
					return above;
				}
				if (filledObjects.Contains(p.gameObject)) {
					made++;
				}
			}
			if (made > 6) {
				return null;
			}
			Transform child = Child(owner, name);
			Component added = child.gameObject.AddComponent(t);
			foreach (Component c in child.gameObject.components) {
				queue.Enqueue(c);
			}
			return added;
		}

		static Transform Child(Component owner, string name) {
			GameObject go = new GameObject(name);
			filledObjects.Add(go);
			go.transform.SetParent(owner.transform, false);
			return go.transform;
		}

		// ---- Instantiate ----

		static readonly HashSet<string> engineFields = new HashSet<string> { "owner", "destroyed", "awoken", "started", "parentTransform", "children", "components", "order", "active" };

		internal static GameObject Clone(GameObject original, Transform parent) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			List<Component> loadedBefore = loading;
			loading = new List<Component>();
			GameObject root;
			try {
				root = CloneTree(original, parent, map, pairs);
				root.name = original.name + "(Clone)";
				foreach ((Component from, Component to) in pairs) {
					CopyFields(from, to, map);
				}
			} finally {
				loading = loadedBefore;
			}
			if (loading != null) {
				foreach ((Component from, Component to) in pairs) {
					loading.Add(to);
				}
				return root;
			}
			foreach ((Component from, Component to) in pairs) {
				MonoBehaviour mb = to as MonoBehaviour;
				if (mb != null && mb.owner.activeInHierarchy) {
					Awake(mb);
				}
			}
			return root;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.active = original.active;
			map[original] = copy;
			if (parent != null) {
				copy.transform.SetParent(parent, false);
			}
			foreach (Component c in original.components) {
				Component to;
				if (c is Transform) {
					to = copy.transform;
				} else {
					to = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(to);
					MonoBehaviour mb = to as MonoBehaviour;
					if (mb != null) {
						behaviours.Add(mb);
					}
				}
				map[c] = to;
				pairs.Add((c, to));
			}
			foreach (Transform child in original.transform.children.ToList()) {
				CloneTree(child.gameObject, copy.transform, map, pairs);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
			Type type = from.GetType();
			IEnumerable<FieldInfo> fields = SerializedFields(type);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				if (t.Assembly == standIn) {
					fields = fields.Concat(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(f => !engineFields.Contains(f.Name) && !f.IsInitOnly));
				}
			}
			foreach (FieldInfo f in fields) {
				f.SetValue(to, CloneValue(f.FieldType, f.GetValue(from), map));
			}
		}

		static object CloneValue(Type t, object value, Dictionary<Object, Object> map) {
			if (value == null) {
				return null;
			}
			Object o = value as Object;
			if (o != null) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (t.IsArray) {
				Array from = (Array)value;
				Array array = Array.CreateInstance(t.GetElementType(), from.Length);
				for (int i = 0; i < from.Length; i++) {
					array.SetValue(CloneValue(t.GetElementType(), from.GetValue(i), map), i);
				}
				return array;
			}
			if (IsListType(t)) {
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) {
					list.Add(CloneValue(t.GetGenericArguments()[0], item, map));
				}
				return list;
			}
			Type vt = value.GetType();
			if (vt.IsClass && vt != typeof(string) && !typeof(Delegate).IsAssignableFrom(vt) && vt.IsDefined(typeof(SerializableAttribute), false) && vt.Assembly != typeof(object).Assembly) {
				object copy = Activator.CreateInstance(vt, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}

namespace UnityEngine {

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object current;
		internal int frame;
		internal double resumeAt;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class WaitUntil {
		internal Func<bool> predicate;

		public WaitUntil(Func<bool> predicate) {
			this.predicate = predicate;
		}
	}
}
