/*
 * Sound-effect entry edited in the Inspector; SoundManager plays it through the Android plugin by
 * SoundId when IsLoadToMemory is set, otherwise through an AudioSource.
 */
using UnityEngine;
using AndroidAudioBypass;

[System.Serializable]
public class GaltatoAudioClip  {

	public string AudioFilePath;
	public AudioClip AudioFile;
	[HideInInspector]
	public int SoundId;
	[HideInInspector]
	[Range (0, 1)]
	public int m_priority = 1;
	[HideInInspector]
	[Range (0, 1)]
	public float m_volume = 1f;
	[HideInInspector]
	[Range (0.5f, 2f)]
	public float m_rate = 2f;
	public bool IsLoadToMemory = true;
}
