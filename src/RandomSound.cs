/*
 * Plays a random clip; with overlap each call adds a one-shot, otherwise calls are ignored while
 * the source plays.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class RandomSound : MonoBehaviour {

	public AudioClip[] clips;

	public bool overlap;

	public void PlayRandom()
	{
		AudioSource source = GetComponent<AudioSource>();
		
		if (overlap)
			source.PlayOneShot(clips[Random.Range(0, clips.Length)]);
		else if (!source.isPlaying) {
			source.clip = clips[Random.Range(0, clips.Length)];
			source.Play();
		}
	}
}
