/*
 * Plays a sound by taking the clip at the Sound's position in Clips and sending it to the
 * AudioSource on the same object. The instance is looked up in the scene once and then cached.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager INSTANCE;

	public enum Sound { THUNDER }

	// One clip for each Sound, in its order.
	public AudioClip[] Clips;

	public static SoundManager GetInstance() {
		if (INSTANCE == null) {
			INSTANCE = GameObject.FindObjectOfType<SoundManager>();
		}
		return INSTANCE;
	}

	public void Play(Sound sound) {
		GetComponent<AudioSource>().PlayOneShot(Clips[(int)sound]);
	}
}
