/*
 * Ties this light to holding "poisson", and triples its range while currentRoom is "grotte".
 */
using UnityEngine;

public class inhandLightPoisson : MonoBehaviour
{
	private float iniLightRange;

	// Use this for initialization
	void Start ()
	{
		iniLightRange = light.range;
	}
	
	// Update is called once per frame
	void Update () {

		if(light.enabled && pickupsGestion.currentPickup != "poisson")
		{
			light.enabled = false;
		}
		
		else if(!light.enabled && pickupsGestion.currentPickup == "poisson")
		{
			light.enabled = true;
		}

		// Comparing against the range saved at Start makes each change happen once; for example, a
		// range of 2 becomes 6, then returns to 2.
		if(light.enabled && contextualEffects.currentRoom == "grotte" && light.range == iniLightRange)
		{
			light.range = 3.0f*iniLightRange;
		}

		else if(light.enabled && contextualEffects.currentRoom != "grotte" && light.range != iniLightRange)
		{
			light.range = iniLightRange;
		}
	}
}
