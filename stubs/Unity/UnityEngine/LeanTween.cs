// Stand-in for the LeanTween tweening library: real interpolation over the engine's frames in
// scaled game time, whatever the target's active state, with the overloads and eases the game
// calls (more overloads would make its untyped lambdas ambiguous).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType {
	notUsed,
	linear,
	easeOutQuad,
	easeInCubic,
	easeOutCubic,
	easeOutQuart,
	easeInQuint,
	easeOutQuint
}

public class LTDescr {
	internal enum Kind { Value, MoveX, MoveY, MoveWorldX, MoveLocalX, MoveLocalY, RotateZ }

	static int lastId;

	internal Kind kind;
	internal GameObject target;
	internal RectTransform rect;
	internal float from;
	internal float to;
	internal float time;
	internal float delay;
	internal float passed;
	internal bool started;
	internal bool loop;
	internal bool removed;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action<float> onUpdate;
	internal Action onComplete;
	internal Action onStart;
	/// <summary>
	/// Ids here are a plain running count from 1 that is never reused, while LeanTween's ids pack
	/// the tween's slot index with a reuse counter, so code that inspects id numbers sees different
	/// values.
	/// </summary>
	readonly int uniqueId = ++lastId;

	public int id { get { return uniqueId; } }

	public LTDescr setOnUpdate(Action<float> onUpdate) {
		this.onUpdate = onUpdate;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setOnStart(Action onStart) {
		this.onStart = onStart;
		return this;
	}

	public LTDescr setEase(LeanTweenType easeType) {
		ease = easeType;
		return this;
	}

	public LTDescr setDelay(float delay) {
		this.delay = delay;
		return this;
	}

	public LTDescr setLoopClamp() {
		loop = true;
		return this;
	}

	internal float Current() {
		Transform t = target.transform;
		switch (kind) {
		case Kind.MoveX: return rect.anchoredPosition.x;
		case Kind.MoveY: return rect.anchoredPosition.y;
		case Kind.MoveWorldX: return t.position.x;
		case Kind.MoveLocalX: return t.localPosition.x;
		case Kind.MoveLocalY: return t.localPosition.y;
		case Kind.RotateZ: return t.localRotation.eulerAngles.z;
		}
		return from;
	}

	internal void Apply(float value) {
		Transform t = target.transform;
		switch (kind) {
		case Kind.MoveX: rect.anchoredPosition = new Vector2(value, rect.anchoredPosition.y); break;
		case Kind.MoveY: rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, value); break;
		case Kind.MoveWorldX: t.position = new Vector3(value, t.position.y, t.position.z); break;
		case Kind.MoveLocalX: t.localPosition = new Vector3(value, t.localPosition.y, t.localPosition.z); break;
		case Kind.MoveLocalY: t.localPosition = new Vector3(t.localPosition.x, value, t.localPosition.z); break;
		case Kind.RotateZ: Vector3 e = t.localRotation.eulerAngles; t.localRotation = Quaternion.Euler(new Vector3(e.x, e.y, value)); break;
		}
	}

	internal static float Ease(LeanTweenType ease, float r) {
		float inv = 1f - r;
		switch (ease) {
		case LeanTweenType.easeOutQuad: return 1f - inv * inv;
		case LeanTweenType.easeInCubic: return r * r * r;
		case LeanTweenType.easeOutCubic: return 1f - inv * inv * inv;
		case LeanTweenType.easeOutQuart: return 1f - inv * inv * inv * inv;
		case LeanTweenType.easeInQuint: return r * r * r * r * r;
		case LeanTweenType.easeOutQuint: return 1f - inv * inv * inv * inv * inv;
		}
		return r;
	}
}

public class LeanTween {
	/// <summary>
	/// This list grows without limit, while LeanTween keeps a fixed pool of tween slots and logs an
	/// error instead of starting a tween once every slot is taken.
	/// </summary>
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(LTDescr.Kind kind, GameObject gameObject, RectTransform rect, float from, float to, float time) {
		LTDescr d = new LTDescr { kind = kind, target = gameObject, rect = rect, from = from, to = to, time = time };
		tweens.Add(d);
		return d;
	}

	public static LTDescr value(GameObject gameObject, float from, float to, float time) {
		return Add(LTDescr.Kind.Value, gameObject, null, from, to, time);
	}

	public static LTDescr moveX(RectTransform rectTrans, float to, float time) {
		return Add(LTDescr.Kind.MoveX, rectTrans.gameObject, rectTrans, 0, to, time);
	}

	public static LTDescr moveY(RectTransform rectTrans, float to, float time) {
		return Add(LTDescr.Kind.MoveY, rectTrans.gameObject, rectTrans, 0, to, time);
	}

	public static LTDescr moveX(GameObject gameObject, float to, float time) {
		return Add(LTDescr.Kind.MoveWorldX, gameObject, null, 0, to, time);
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time) {
		return Add(LTDescr.Kind.MoveLocalX, gameObject, null, 0, to, time);
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time) {
		return Add(LTDescr.Kind.MoveLocalY, gameObject, null, 0, to, time);
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time) {
		return Add(LTDescr.Kind.RotateZ, gameObject, null, 0, to, time);
	}

	public static void cancel(GameObject gameObject) {
		cancel(gameObject, false);
	}

	public static void cancel(GameObject gameObject, bool callOnComplete) {
		Cancel(tweens.Where(d => d.target == gameObject && (object)d.target != null).ToList(), callOnComplete);
	}

	public static void cancel(int uniqueId) {
		cancel(uniqueId, false);
	}

	public static void cancel(int uniqueId, bool callOnComplete) {
		Cancel(tweens.Where(d => d.id == uniqueId).ToList(), callOnComplete);
	}

	static void Cancel(List<LTDescr> found, bool callOnComplete) {
		foreach (LTDescr d in found) {
			if (d.removed) {
				continue;
			}
			d.removed = true;
			tweens.Remove(d);
			if (callOnComplete && d.onComplete != null) {
				Call(d.onComplete);
			}
		}
	}

	static void Call(Action action) {
		try {
			action();
		} catch (Exception e) {
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
	}

	/// <summary>Advances every tween by this frame's scaled time (the engine calls it once a frame).</summary>
	internal static void Update() {
		float dt = Time.deltaTime;
		foreach (LTDescr d in tweens.ToList()) {
			if (d.removed) {
				continue;
			}
			if (d.target == null) {
				d.removed = true;
				tweens.Remove(d);
				continue;
			}
			if (d.delay > 0) {
				d.delay -= dt;
				if (d.delay > 0) {
					continue;
				}
			}
			if (!d.started) {
				d.started = true;
				if (d.kind != LTDescr.Kind.Value) {
					d.from = d.Current();
				}
				if (d.onStart != null) {
					Call(d.onStart);
				}
			}
			d.passed += dt;
			float ratio = d.time <= 0 ? 1f : Math.Min(1f, d.passed / d.time);
			float value = d.from + (d.to - d.from) * LTDescr.Ease(d.ease, ratio);
			try {
				d.Apply(value);
				if (d.onUpdate != null) {
					d.onUpdate(value);
				}
			} catch (Exception e) {
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
			if (ratio >= 1f) {
				if (d.loop) {
					d.passed = 0;
					continue;
				}
				d.removed = true;
				tweens.Remove(d);
				if (d.onComplete != null) {
					Call(d.onComplete);
				}
			}
		}
	}

	internal static void Clear() {
		tweens.Clear();
	}
}
