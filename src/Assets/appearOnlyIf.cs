/*
 * Hides the renderer at start and shows it once currentPickup equals appearCondition; it never
 * hides again.
 */
using UnityEngine;

public class appearOnlyIf : MonoBehaviour {

	public string appearCondition = "ver";

	void Start ()
	{
		renderer.enabled = false;
	}
	
	void Update ()
	{
		if(pickupsGestion.currentPickup == appearCondition && !renderer.enabled)
		{
			renderer.enabled = true;
		}
	}
}
