/*
 * Lazily builds one shared audio manager: the first access to Instance creates two AudioSource
 * objects that survive scene loads, one for one-shot effects and one looping for music, and loads
 * each SoundType's clips from Resources. Both playback methods pass that type's clip array through
 * GetRandom.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class AudioManager 
{
	private static AudioManager instance = null;

	private AudioManager ()
	{
		GameObject soundEffectSourceGO = new GameObject("AudioSource", typeof(AudioSource));
		this.SoundEffectSource = soundEffectSourceGO.GetComponent<AudioSource>();
		GameObject.DontDestroyOnLoad(soundEffectSourceGO);

		GameObject musicSourceGO = new GameObject("MusicSource", typeof(AudioSource));
		this.MusicSource = musicSourceGO.GetComponent<AudioSource>();
		// Only the music source loops, so a clip set by SetBackgroundMusic repeats until it is
		// replaced.
		this.MusicSource.loop = true;
		GameObject.DontDestroyOnLoad(musicSourceGO);

		this.SoundEffects = new Dictionary<SoundType, AudioClip[]>();
		// The folder is "Audio/" plus the enum value's name, so every SoundType value has a key in
		// the dictionary.
		foreach(SoundType e in Enum.GetValues(typeof(SoundType)))
			this.SoundEffects.Add(e, Resources.LoadAll<AudioClip>("Audio/" + e.ToString()));
	}

	public static AudioManager Instance {
		get {
			if (instance == null)
				instance = new AudioManager();

			return instance;
		}
	}

	public AudioSource SoundEffectSource { get; set; }
	public AudioSource MusicSource { get; set; }

	public Dictionary<SoundType, AudioClip[]> SoundEffects { get; set; }

	public void PlayOneShot(SoundType effect)
	{
		this.SoundEffectSource.PlayOneShot(this.SoundEffects[effect].GetRandom());
	}

	public void SetBackgroundMusic(SoundType bgm)
	{
		this.MusicSource.clip = this.SoundEffects[bgm].GetRandom();
		this.MusicSource.Play();
	}

	public void Update()
	{
		
	}
}
