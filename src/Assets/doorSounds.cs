/*
 * Loads either the open or the close clip into this object's AudioSource and plays it.
 */
using UnityEngine;

public class doorSounds : MonoBehaviour {

	public AudioClip doorOpen;
	public AudioClip doorClose;


	void playOpenSound()
	{
		audio.clip = doorOpen;
		audio.Play();
	}

	void playCloseSound()
	{
		audio.clip = doorClose;
		audio.Play();
	}
}
