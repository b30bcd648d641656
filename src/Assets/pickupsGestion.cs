/*
 * Holds the shared pickup and prompt strings. Each frame it casts a 2-unit ray forward and marks a
 * hit pickup or door as targeted.
 */
using UnityEngine;

public class pickupsGestion : MonoBehaviour {

	public static string currentPickup = "none";
	public static string targetedObj = "none";
	RaycastHit hit;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Physics.Raycast(transform.position, transform.forward, out hit, 2.0f))
		{
			if(hit.collider.tag == "pickup")
			{
				hit.transform.GetComponent<floorPickup>().isTargeted = true;
			}

			else if(hit.collider.tag == "door")
			{
				// Door-tagged colliders are children, so the door script is read from the parent.
				hit.transform.parent.GetComponent<door>().isTargeted = true;
			}
		}
	}
}
