/*
 * Plays all game audio and is reached through self. Start adds one AudioSource per sound clip in
 * the same order, so PlaySound indices match the sounds array. It also adds a looping music source
 * and restores the saved volumes. SetMusic fades the music out, swaps the clip and fades back to
 * the previous volume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundController : MonoBehaviour {
	public static SoundController self;
	
	void Awake() {
		self = this;
	}
	
	public float musicVolume;
	public float soundVolume;
	
	public AudioClip[] musicClips;
	public AudioClip[] sounds;
	
	public List<AudioSource> soundSources;
	
	public AudioSource musicSource;
	
	void Start() {
		if (sounds == null) return;
		foreach (AudioClip sound in sounds) {
			soundSources.Add(gameObject.AddComponent<AudioSource>());
			soundSources[soundSources.Count - 1].clip = sound;
			soundSources[soundSources.Count - 1].playOnAwake = false;
		}
		
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.clip = musicClips[0];
		musicSource.playOnAwake = true;
		musicSource.loop = true;
		musicSource.Play();
		
		MusicVolume = PlayerPrefs.GetFloat("Settings.MusicVolume", 1);
		SoundVolume = PlayerPrefs.GetFloat("Settings.SoundVolume", 1);
	}
	public float MusicVolume {
		get {
			return musicVolume;
		}
		set {
			PlayerPrefs.SetFloat("Settings.MusicVolume", value);
			musicVolume = value;
			musicSource.volume = value;
		}
	}
	public float SoundVolume {
		get {
			return soundVolume;
		}
		set {
			PlayerPrefs.SetFloat("Settings.SoundVolume", value);
			soundVolume = value;
			soundSources.ForEach(x => x.volume = value);
		}
	}
	
	public void PlaySound(int i) {
		// Indices past the end of the clip list are ignored.
		if (i < sounds.Length) {
			soundSources[i].Play();
		}
	}
	
	public void SetMusic(int i) {
		StartCoroutine(musicChanger(i));
	}
	
	private IEnumerator musicChanger(int comp) {
		float volume = MusicVolume;
		// From volume 1, each fade takes about ten seconds: 100 steps of 0.01, each 0.1 seconds
		// apart.
		while (MusicVolume > 0) {
			yield return new WaitForSeconds(0.1f);
			MusicVolume -= 0.01f;
		}
		musicSource.clip = musicClips[comp];
		musicSource.Play();
		while (MusicVolume < volume) {
			yield return new WaitForSeconds(0.1f);
			MusicVolume += 0.01f;
		}
		MusicVolume = volume;
	}
}
