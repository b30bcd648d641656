using UnityEngine;

public class rendLvlTrigger : MonoBehaviour {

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
			// Reaching this trigger holding emilion wins; anything else is game over.
			if(pickupsGestion.currentPickup == "emilion")
			{
				debutfinlevel.GameWin = true;
			}

			else
			{
				debutfinlevel.GameOver = true;
			}
		}
	}
}
