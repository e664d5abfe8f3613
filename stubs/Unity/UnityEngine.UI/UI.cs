// Stand-in for Unity's UI package (UnityEngine.UI: Graphic, Image, Text, Slider, InputField) and
// UnityEngine.Events.UnityEvent. Nothing is drawn: each keeps the values set on it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Graphic {
		public Sprite sprite;

		public virtual void SetNativeSize() {
		}
	}

	public class Text : Graphic {
		public string text = "";
		public int fontSize = 14;
		public float lineSpacing = 1f;
	}

	public class Slider : MonoBehaviour {
		public float value;
	}

	public class InputField : MonoBehaviour {
		public class SubmitEvent : UnityEvent<string> {
		}

		public string text = "";
		public SubmitEvent onEndEdit = new SubmitEvent();

		/// <summary>There is no keyboard to open.</summary>
		public void ActivateInputField() {
		}
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) {
			listeners.Add(call);
		}

		/// <summary>Removes the listeners added with AddListener.</summary>
		public void RemoveAllListeners() {
			listeners.Clear();
		}

		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in listeners.ToArray()) {
				call(arg0);
			}
		}
	}
}
