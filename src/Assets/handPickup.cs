/*
 * Makes a held item follow positionPlaceholder. It shows its first child's renderer only while
 * pickupString is the current pickup.
 */
using UnityEngine;

public class handPickup : MonoBehaviour {

	private Renderer thisRenderer;
	public bool isTargeted = false;
	public string pickupString;
	public Transform positionPlaceholder;

	// Use this for initialization
	void Start () {

		thisRenderer = transform.GetChild(0).GetComponent<Renderer>();
		thisRenderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

		// Fixed factors close half the position gap and a fifth of the rotation gap each frame, so
		// the follow speed depends on frame rate.
		transform.position = Vector3.Lerp(transform.position, positionPlaceholder.position, 0.5f);
		transform.rotation = Quaternion.Lerp(transform.rotation, positionPlaceholder.rotation, 0.2f);

		if(pickupsGestion.currentPickup == pickupString && !thisRenderer.enabled)
		{
			thisRenderer.enabled = true;
		}

		if(pickupsGestion.currentPickup != pickupString && thisRenderer.enabled)
		{
			thisRenderer.enabled = false;
		}
	}
}
