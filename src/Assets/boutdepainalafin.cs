using UnityEngine;

public class boutdepainalafin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

		// One-way switch: shown once transition1 is held and never hidden here.
		if(pickupsGestion.currentPickup == "transition1" && !renderer.enabled)
		{
			renderer.enabled = true;
		}
	}
}
