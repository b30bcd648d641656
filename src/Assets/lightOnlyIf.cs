/*
 * Turns the light off at start and on for good once currentPickup equals appearCondition.
 */
using UnityEngine;

public class lightOnlyIf : MonoBehaviour {

	public string appearCondition = "ver";

	void Start ()
	{
		light.enabled = false;
	}
	
	void Update ()
	{
		if(pickupsGestion.currentPickup == appearCondition && !light.enabled)
		{
			light.enabled = true;
		}
	}
}
