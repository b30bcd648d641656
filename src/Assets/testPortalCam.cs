using UnityEngine;

public class testPortalCam : MonoBehaviour {

	public Transform refCam;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies rotation only; position is left alone.
		transform.rotation = refCam.rotation;
	}
}
