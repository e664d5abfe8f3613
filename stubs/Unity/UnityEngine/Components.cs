// Stand-in for UnityEngine's assets and built-in components: Sprite, Material, AudioClip,
// AudioSource, Animator, the 2D colliders and the Android bridge. Rendering and audio are not
// simulated: these keep the values set on them. An Animator plays the clips the scene registered
// (Engine.RegisterClip); colliders touch as the scene's stand-in for physics reports.
using System;
using UnityEngine.StandIn;

namespace UnityEngine {

	/// <summary>A blank placeholder: there is no art.</summary>
	public class Sprite : Object {
	}

	public class Material : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1f;
		bool playing;
		int playedFrame;

		/// <summary>
		/// A looping clip plays until stopped; a clip that does not loop has no sound data here, so it
		/// has ended by the next frame.
		/// </summary>
		public bool isPlaying {
			get { return playing && clip != null && (loop || playedFrame == Time.frameCount); }
		}

		public void Play() {
			playing = true;
			playedFrame = Time.frameCount;
		}

		public void Stop() {
			playing = false;
		}

		public void Pause() {
			playing = false;
		}
	}

	/// <summary>Plays the clip the scene registered under the state's name; Rebind stops it.</summary>
	public class Animator : Behaviour {
		public void Rebind() {
			Engine.StopClip(this);
		}

		public void Play(string stateName) {
			Engine.PlayClip(this, stateName, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime) {
			Engine.PlayClip(this, stateName, normalizedTime);
		}
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
	}

	public class CircleCollider2D : Collider2D {
	}

	/// <summary>There is no Java VM: calls answer the type's default.</summary>
	public class AndroidJavaObject : IDisposable {
		public AndroidJavaObject(string className, params object[] args) {
		}

		public void Call(string methodName, params object[] args) {
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args) {
			return default(ReturnType);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) {
			return default(ReturnType);
		}

		public FieldType GetStatic<FieldType>(string fieldName) {
			return default(FieldType);
		}

		public void Dispose() {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
