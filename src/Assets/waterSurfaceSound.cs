using UnityEngine;

public class waterSurfaceSound : MonoBehaviour {

	public Transform player;
	bool wasOutsideWater = true;

	// Use this for initialization
	void Start ()
	{
		player = GameObject.Find("Player").transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Plays once per dive: the flag is set again only after the player comes back above.
		if(player.position.y < transform.position.y && wasOutsideWater)
		{
			audio.Play();
			wasOutsideWater = false;
		}

		if(!wasOutsideWater && player.position.y > transform.position.y)
		{
			wasOutsideWater = true;
		}
	}
}
