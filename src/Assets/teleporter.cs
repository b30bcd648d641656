using UnityEngine;

public class teleporter : MonoBehaviour {

	public Transform exit;
	public string destination;
	Vector3 decalage;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player")
		{
			// Keeps the player's offset from this trigger and lifts them 0.1 up at the exit.
			decalage = other.transform.position - transform.position;

			other.transform.position = exit.position + decalage + 0.1f*Vector3.up;
			contextualEffects.currentRoom = destination;
		}
	}
}
