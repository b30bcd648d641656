/*
 * Fades this sprite up toward 0.6 alpha while targetedObj matches textToDisplay, and back down
 * otherwise.
 */
using UnityEngine;

public class textScript : MonoBehaviour {

	public string textToDisplay;
	SpriteRenderer thisRenderer;

	// Use this for initialization
	void Start () {
		
		thisRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {

		if(pickupsGestion.targetedObj == textToDisplay)
		{
			if(thisRenderer.color.a < 0.6f)
			{
				thisRenderer.color = new Color(thisRenderer.color.r, thisRenderer.color.g, thisRenderer.color.b, thisRenderer.color.a + Time.deltaTime);
			}

			// The shared string is reset on each matching frame, so the text stays visible only
			// while a pickup or door keeps writing it every frame.
			pickupsGestion.targetedObj = "none";
		}

		else
		{
			if(thisRenderer.color.a > 0)
			{
				thisRenderer.color = new Color(thisRenderer.color.r, thisRenderer.color.g, thisRenderer.color.b, thisRenderer.color.a - Time.deltaTime);
			}
		}
	}
}
