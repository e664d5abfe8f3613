using UnityEngine;

namespace AndroidAudioBypass {
	public class BypassAudioManager : MonoBehaviour
	{
		AndroidJavaObject activityContext, audioBypassInstance;

		/// <summary>
		/// Throws on other platforms, leaving audioBypassInstance null, so RegisterSoundFile
		/// returns -1 and PlaySound does nothing.
		/// </summary>
		void Awake() {
			// check the platform
			if (Application.platform != RuntimePlatform.Android) {
				throw new System.SystemException ("");
			}
			   
			// Get the main Unity class and the current Activity
		
			using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				Debug.LogError ("activityClass");
				// From the docs: "Static Fields and Methods To find a static method defined in a Java class,
				// ..., don't call the Get or Set static field methods on the class object directly, as the 
				// result is undefined. Instead, use Call or Get on the AndroidJavaObject that represents the class instead".
				activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}

			// Get the main plugin class
			using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.faddensoft.androidaudiobypass.AudioBypass"))
			{
				// createInstance needs the current Activity, so activityContext must be fetched
				// first.
				Debug.Log ("pluginClass is " + pluginClass);
				// call a static Java method, passing in an Android object.
				audioBypassInstance = pluginClass.CallStatic<AndroidJavaObject>("createInstance", activityContext);
			}
		}

		/// <summary>
		/// Releases the Java-side sound pool once; nulling the field makes later calls return
		/// early.
		/// </summary>
		void OnDestroy() {
			if (audioBypassInstance != null) {
				Debug.Log ("Shutting down SoundPool");
				audioBypassInstance.Call ("destroy");
				audioBypassInstance = null;
			}
		}

		/// <summary>
		/// Sound file must be in the "assets" directory.
		/// </summary>
		/// <returns>The sound file.</returns>
		/// <param name="soundFile">Sound file.</param>
		public int RegisterSoundFile(string soundFile) {
			if (audioBypassInstance == null) {
				Debug.Log ("audioBypassInstance:");
				return -1;
			}
			int soundId = audioBypassInstance.Call<int>("register", soundFile);
			Debug.Log("Registered " + soundFile + " as ID " + soundId);
			return soundId;
		}

		public void UnregisterSound(int soundId) {
		}

		/// <summary>
		/// The rate argument, which determines the playback speed, must be between 0.5 and 2.0 (inclusive).
		/// </summary>
		/// <param name="soundId">Sound identifier.</param>
		/// <param name="leftVolume">Left volume.</param>
		/// <param name="rightVolume">Right volume.</param>
		/// <param name="priority">Priority.</param>
		/// <param name="loop">Loop.</param>
		/// <param name="rate">Rate.</param>
		public void PlaySound(int soundId, float leftVolume, float rightVolume,
			int priority, int loop, float rate) {
			if (audioBypassInstance == null) {
				return;
			}
			int streamId = audioBypassInstance.Call<int>("play",
			                                             soundId, leftVolume, rightVolume, priority, loop, rate);
			// -1 from play signals failure. It is only logged, and no stream ID reaches callers.
			if (streamId == -1) {
				Debug.LogWarning("PlaySound id=" + soundId + " failed");
			}
		}


	
	}

}
