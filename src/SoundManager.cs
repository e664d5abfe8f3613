/*
 * Plays background music through one AudioSource, and sound effects either through a pool of
 * AudioSources or through the Android audio plugin. Awake builds the sources as child objects.
 * Start registers every SE entry marked IsLoadToMemory with the plugin and stores the returned
 * SoundId. PlaySE sends those entries to the plugin and the rest to an idle pooled source, whose
 * index callers can pass to StopSE. Update copies the shared SoundVolume onto every source each
 * frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AndroidAudioBypass;

public class SoundManager : Singleton<SoundManager>
{
	#region Public Variables
	[HideInInspector]
	public SoundVolume volume = new SoundVolume(); 
	public AudioSource BGMsource;
	/// <summary>
	/// Awake replaces every slot with a new AudioSource; the length is the most pooled effects that
	/// can play at once.
	/// </summary>
	public AudioSource[] SEsources = new AudioSource[25];
	public List<AudioClip> BGM = new List<AudioClip>();
	/// <summary>
	/// Looked up by AudioFile name, so each entry needs AudioFile set even when it is played
	/// through the plugin.
	/// </summary>
	public List<GaltatoAudioClip> SE = new List<GaltatoAudioClip>();
	public BypassAudioManager BypassAudioManager;
	public const string SECancel = "tap_2";
	public const string SETapNormal = "tap_1";
	#endregion

	#region MonoBehaviour Functions
	void Awake()
	{
		base.Awake ();

		BGMsource = CreateAudioSourcesObject().AddComponent<AudioSource>();
		BGMsource.loop = true;
		for (int i = 0; i < SEsources.Length; i++) {
			SEsources [i] = CreateAudioSourcesObject ().AddComponent<AudioSource> ();
		}
		SettingSound ();

	}

	void Start(){
		Singleton<SoundManager>.Instance.LoadSoundIntoMemory ();
	}


	#endregion

	#region Public Functions

	// Load all sound we want to load into memory

	public void LoadSoundIntoMemory(){
		// If the plugin instance was not created, RegisterSoundFile returns -1, which is stored as
		// the SoundId.
		for (int i = 0; i < SE.Count; i++) {
			GaltatoAudioClip galtatoAudioClip = SE [i];
			if (galtatoAudioClip.IsLoadToMemory) {
				galtatoAudioClip.SoundId = BypassAudioManager.RegisterSoundFile (galtatoAudioClip.AudioFilePath);

			}
		}
	}


	public void PauseBGM(){
		BGMsource.Pause ();
	}

	public void ResumeBGM(){
		BGMsource.Play ();
	}

	public void SettingSound(){
	}

	public GameObject CreateAudioSourcesObject() {
		GameObject audioSourceHolder = new GameObject ();
		audioSourceHolder.transform.parent = this.transform;
		return audioSourceHolder;
	}

	#endregion

	void Update(){
		foreach (var audioSource in SEsources) {
			// Flags are inverted here: IsSESound true means effects are heard.
			audioSource.mute = !volume.IsSESound;
			audioSource.volume = volume.SE;
		}

		BGMsource.volume = volume.BGM;
		BGMsource.mute = !volume.IsBGSound;
	}


	#region BGM
	public void PlayBGM(int  index, bool isLoop = true) {
		DestroyEmptyBGAudio ();
		// Out-of-range indexes are ignored, and asking for the clip already loaded leaves it
		// playing without a restart.
		if (0 > index || BGM.Count <= index) {
			return;
		}
		if (BGMsource.clip == BGM [index]) {
			return;
		}
		BGMsource.Stop ();
		BGMsource.clip = BGM [index];
		BGMsource.Play ();
		BGMsource.loop = isLoop;
	}

	public void PlayBGM(string bgClipName, bool isLoop = true) {
		int index = GetBGMusicIndex (bgClipName);
		if (index > -1) {
			PlayBGM (index, isLoop);
		}
	}

	public void StopBGM() {
		BGMsource.Stop ();
		BGMsource.clip = null;
	}

	public void AddBGMusic(AudioClip bgClip) {
		if(CheckExitBGMusic(bgClip) == false) {
			BGM.Add(bgClip);
		}
	}
		
	public bool CheckExitBGMusic(AudioClip bgClip) {
		if (bgClip == null) {
			return false;
		}

		DestroyEmptyBGAudio ();

		foreach (AudioClip bgInfo in BGM) {
			if (bgInfo.name == bgClip.name) {
				return true;
			}
		}
		return false;
	}

	public int GetBGMusicIndex(string clipName) {
		DestroyEmptyBGAudio ();
		for (int i = 0; i < BGM.Count; i++){
			if (BGM [i].name == clipName) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Every BGM lookup calls this first, so the name comparisons never read a null clip.
	/// </summary>
	public void DestroyEmptyBGAudio() {
		for (int i = BGM.Count - 1; i >= 0; i--){
			AudioClip clip = BGM [i];
			if (clip == null) {
				BGM.Remove (clip);
			}
		}

	}
		
	#endregion

	#region SE Functions

	/// <summary>
	/// Returns a pooled source index only for AudioSource playback; an out-of-range index and every
	/// plugin playback both return -1.
	/// </summary>
	public int PlaySE(int index) {
		if (0 > index || SE.Count <= index) {
			return -1;
		}
		if (SE [index].IsLoadToMemory) {
			PlaySEForAndroid (index);
			return -1;
		} else {
			return PlayNormal (index);
		}
	}

	public int PlaySE(string nameFile) {
		int index = GetSEMusicIndex (nameFile);
		return PlaySE (index);
	}

	public int PlayNormal(int index){
		int count = 0;
		// count follows the source's position, so the returned number is the index StopSE(int)
		// expects; -1 means every source was busy and nothing played.
		foreach (var item in SEsources) {
			if (!item.isPlaying) {
				item.clip = SE [index].AudioFile;
				item.loop = false;
				item.Play ();
				return count;
			}
			count++;
		}
		return -1;
	}

	public void PlaySEForAndroid(int index) {
		// The plugin does not go through the muted SEsources, so the mute flag is checked here.
		if (!volume.IsSESound) {
			return;
		}
		// Rate is clamped to the plugin's 0.5 to 2.0 range and written back into the entry, e.g.
		// 2.5 becomes 2.
		if (SE[index].m_rate < 0.5f) {
			SE[index].m_rate = 0.5f;
		}
		if (SE[index].m_rate > 2f) {
			SE[index].m_rate = 2f;
		}
		BypassAudioManager.PlaySound (SE [index].SoundId, 
			volume.SE, volume.SE, SE [index].m_priority, 0, SE [index].m_rate);
	}

	/// <summary>
	/// Like PlayNormal but looping. The clip repeats until its returned index is passed to StopSE.
	/// </summary>
	public int LoopSE(string nameFile) {
		int index = GetSEMusicIndex (nameFile);
		if (0 > index || SE.Count <= index) {
			return -1;
		}
		foreach (var item in SEsources) {
			if (!item.isPlaying) {
				item.clip = SE [index].AudioFile;
				item.loop = true;
				item.Play ();
				return Array.IndexOf (SEsources, item);
			}
		}
		return -1;
	}

	public void StopSE(int index) {
		if (index >= 0 && index < SEsources.Length) {
			SEsources[index].Stop ();
			SEsources[index].clip = null;
		}
	}

	/// <summary>
	/// Stops every pooled source, looping ones included; plugin sounds are not touched.
	/// </summary>
	public void StopSE() {
		int indexAudio = 0;
		foreach (var item in SEsources) {
			StopSE (indexAudio);
			indexAudio += 1;
		}
	}

	public int GetSEMusicIndex(string clipName) {
		foreach (GaltatoAudioClip seInfo in SE)
		{
			if (seInfo.AudioFile.name == clipName)
			{
				return SE.IndexOf(seInfo);
			}
		}
		return -1;
	}
	#endregion

}

/// <summary>
/// With the default false flags, Update mutes every source and PlaySEForAndroid returns early until
/// a flag is set true.
/// </summary>
[Serializable]
public class SoundVolume {
	public bool IsBGSound = false;
	public bool IsSESound = false;

	public float BGM = 1f;
	public float Voice = 1f;
	public float SE = 1f;

	public void Init() {
		BGM = 1f;
		Voice = 1f;
		SE = 1f;

		IsBGSound = false;
		IsSESound = false;
	}
}

/// <summary>
/// Names matched against BGM clip names by PlayBGM(string).
/// </summary>
public class SoundName {
	public const string BGM1 = "bgm1";
	public const string BGM2 = "bgm2";
	public const string BGM3 = "bgm3";

}
