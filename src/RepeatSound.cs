/*
 * Plays overlapping copies of one sound. It reuses any idle pooled AudioSource and instantiates a
 * new child only when every copy is busy, so the pool only grows.
 */
using UnityEngine;
using System.Collections.Generic;

public class RepeatSound : TankWorldBase
{
	public AudioSource soundPrefab;
	private List<AudioSource> sounds = new List<AudioSource>();
	
	public void PlaySound() {
		bool playSounceSucceed = false;
		foreach (var sound in sounds) {
			if (!sound.isPlaying) {
				sound.Play();
				playSounceSucceed = true;
				break;
			}
		}

		if (!playSounceSucceed) {
			var newSound = AddSound();
			newSound.Play();
		}
	}

	private AudioSource AddSound() {
		var audio = InstantiateAndSetRoot(soundPrefab, transform);
		var t = audio.transform;
		// Each new copy is parented here and centered, so it plays from this object's position.
		t.parent = transform;
		t.localPosition = Vector3.zero;
		sounds.Add(audio);
		return audio;
	}
}
