/*
 * Plays background music chosen by clip name from an inspector list. When loop is set, it restarts
 * the clip on any frame it finds it stopped. Turning music off or on is stored in the
 * "MusicEnabled" stat and saved to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

public class MusicManager : MonoBehaviour {
	
	public List<AudioClip> audioClipList;
	public bool enabledMusic = true;
	private bool loop;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (loop && enabledMusic) {
			if (!audio.isPlaying) {
				audio.Play();
			}
		}
	}
	
	/// <summary>
	/// Nothing happens when music is disabled or no clip has the given name. Asking for the clip
	/// already loaded keeps it playing at its current volume and only updates the loop flag.
	/// </summary>
	public void ChangeMusicTo (string clipName, float volume, bool repeat) {
	if (enabledMusic) {
		for (int i=0; i<audioClipList.Count;i++) {
			if (audioClipList[i].name == clipName) {
				if (audio.clip != null) {
					if (audio.clip.name != audioClipList[i].name) {
						audio.clip = audioClipList[i];
						audio.volume = volume;
						audio.Play();
					}	
					loop = repeat;
				} else {
					
					audio.clip = audioClipList[i];
					audio.volume = volume;
					audio.Play();
					loop = repeat;
				}
			}
		}
	} 
	}
	public void ChangeMusicTo (string clipName) {
		ChangeMusicTo(clipName, 1, true);
	}
	
	public void StopMusic() {
		audio.Stop();	
		loop = false;
	}
	
	public void EnableMusic(bool enable) {
		// This is set before ChangeMusicTo runs, because that method does nothing while
		// enabledMusic is false.
		enabledMusic = enable;
		if (!enabledMusic) {
			EntitySystem.FindEntity("Stats").FindChild("MusicEnabled").Get<IStat>().Value = 0;
			StopMusic();
		} else {
			ChangeMusicTo("BSO 1", 1, true);
			EntitySystem.FindEntity("Stats").FindChild("MusicEnabled").Get<IStat>().Value = 1;
			
		}
		// Global indicator of music
		// Saving the value to player preferences
		LoadManager.SaveToPlayerPrefs(EntitySystem.FindEntity("Stats"));

	
	}
}
