/*
 * A world pickup the raycast marks as targeted. When the held pickup equals condition, it posts
 * textToDisplay, and Action makes pickupString the held pickup and hides this object.
 */
using UnityEngine;

public class floorPickup : MonoBehaviour {

	private Renderer thisRenderer;
	public bool isTargeted = false;
	public string pickupString;
	public string condition;
	public string textToDisplay;
	public Transform oiseau;

	// Use this for initialization
	void Start () {

		thisRenderer = transform.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The "emilion" pickup is visible and collidable only while "key" is held.
		if(pickupString == "emilion")
		{
			if(pickupsGestion.currentPickup != "key" && renderer.enabled)
			{
				renderer.enabled = false;
				collider.enabled = false;
			}

			else if(pickupsGestion.currentPickup == "key" && !renderer.enabled)
			{
				renderer.enabled = true;
				collider.enabled = true;
			}
		}


		if(isTargeted && condition == pickupsGestion.currentPickup)
		{			
			pickupsGestion.targetedObj = textToDisplay;
			if(Input.GetButtonDown("Action"))
			{
				pickupsGestion.currentPickup = pickupString;
				thisRenderer.enabled = false;
				collider.enabled = false;

				// Taking "transition2" triggers "nomnom" on oiseau's Animator; taking "key" also
				// hides the first child's renderer.
				if(pickupString == "transition2")
				{
					oiseau.GetComponent<Animator>().SetTrigger("nomnom");
				}

				else if(pickupString == "key")
				{
					transform.GetChild(0).renderer.enabled = false;
				}
			}

			isTargeted = false;
		}

		else if(isTargeted)
		{
			isTargeted = false;
		}
	}
}
