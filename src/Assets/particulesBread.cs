using UnityEngine;

public class particulesBread : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Stops the particles once transition1 is no longer held; nothing here restarts them.
		if(particleSystem.isPlaying && pickupsGestion.currentPickup != "transition1")
		{
			particleSystem.Stop();
		}
	}
}
