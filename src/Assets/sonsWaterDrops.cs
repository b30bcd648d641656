/*
 * While currentRoom is "cave", plays a random clip from drops at irregular intervals.
 */
using UnityEngine;

public class sonsWaterDrops : MonoBehaviour
{
	public AudioClip[] drops;
	float increment = 0;
	float intervalle = 2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(contextualEffects.currentRoom == "cave")
		{
			increment += Time.deltaTime;
			
			if(increment > intervalle)
			{
				increment = 0;
				// The next interval is 2 plus -0.5 to 1, giving 1.5 to 3 seconds. Outside the cave
				// the timer pauses.
				intervalle = 2 + Random.Range(-0.5f, 1.0f);
				
				if(drops.Length > 0)
				{
					audio.clip = drops[Random.Range(0, drops.Length)];
					audio.Play();
				}
			}
		}
	}
}
