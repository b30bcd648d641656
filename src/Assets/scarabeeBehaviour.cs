/*
 * Adds a looping insect sound, silent at first. While "poisson" is held in "grotte" and the player
 * is within 5 units of the first child, the object turns and the sound plays at full volume.
 */
using UnityEngine;

public class scarabeeBehaviour : MonoBehaviour {

	Transform player;
	float randomTime;
	AudioSource newAudio;
	public AudioClip insectNoise;
	// Use this for initialization
	void Start () {
	
		player = GameObject.Find("Player").transform;
		randomTime = Random.Range(0f, 3.14f);

		newAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		newAudio.clip = insectNoise;
		newAudio.loop = true;
		newAudio.Play();
		// A random playback offset keeps several instances from looping in step.
		newAudio.time = Random.Range(0f, 1f)*newAudio.clip.length;
		newAudio.volume = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if(pickupsGestion.currentPickup == "poisson" && contextualEffects.currentRoom == "grotte")
		{
			if(Vector3.Distance(transform.GetChild(0).position, player.position) < 5)
			{
				transform.Rotate(Vector3.up, Time.deltaTime*10);
				// The randomTime phase gives each instance its own tilt wobble.
				transform.Rotate(Vector3.left, Time.deltaTime*4*Mathf.Sin(Time.timeSinceLevelLoad + randomTime));
				newAudio.volume = 1;
			}
			
			else if(newAudio.volume > 0)
			{
				newAudio.volume = 0;
			}
		}

		else if(newAudio.volume > 0)
		{
			newAudio.volume = 0;
		}
	}
}
