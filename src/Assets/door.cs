/*
 * A door the pickupsGestion raycast marks as targeted. Each targeted frame it posts a prompt
 * string, and on Action it opens by disabling its blocking collider and triggering the animation.
 * It closes again when the player leaves its trigger.
 */
using UnityEngine;

public class door : MonoBehaviour {

	private Transform doorCollider;
	private Animator doorGraphAnim;
	public bool isTargeted = false;
	public bool isFirstDoor = false;
	private bool wasOpened = true;

	// Use this for initialization
	void Start ()
	{
		doorCollider = transform.Find("doorCollider");
		doorGraphAnim = transform.Find("doorGraph").GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// isTargeted is set by the raycast and cleared at the end of this block, so the block runs
		// only on frames the door is looked at.
		if(isTargeted)
		{
			if(isFirstDoor)
			{
				// The first door opens with no pickup, "key" or "emilion"; any other held pickup
				// shows the refusal prompt.
				if(pickupsGestion.currentPickup == "none" || pickupsGestion.currentPickup == "key" || pickupsGestion.currentPickup == "emilion")
				{
					pickupsGestion.targetedObj = "door";
					
					if(Input.GetButtonDown("Action"))
					{
						doorCollider.collider.enabled = false;
						doorGraphAnim.SetTrigger("open");
					}
				}
				
				else
				{
					pickupsGestion.targetedObj = "you_need_the_key";
				}
			}

			else
			{
				// Other doors open with any pickup held.
				if(pickupsGestion.currentPickup != "none")
				{
					pickupsGestion.targetedObj = "door";
					
					if(Input.GetButtonDown("Action"))
					{
						doorCollider.collider.enabled = false;
						doorGraphAnim.SetTrigger("open");
					}
				}
				
				else
				{
					pickupsGestion.targetedObj = "it_wont_open";
				}
			}

			isTargeted = false;
		}

		// wasOpened starts true and is cleared here, so this sound plays once, the first time
		// anything is held, and only on the first door.
		if(isFirstDoor && pickupsGestion.currentPickup != "none" && wasOpened)
		{
			wasOpened = false;
			audio.Play();
		}
	}

	void OnTriggerExit (Collider other)
	{
		if(other.tag == "Player")
		{
			doorCollider.collider.enabled = true;
			doorGraphAnim.SetTrigger("close");
		}
	}
}
