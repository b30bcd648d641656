using UnityEngine;

public class testPortalCam2 : MonoBehaviour {
	
	public Transform refCam;
	public Transform portal;

	Vector3 iniPos;

	// Use this for initialization
	void Start () {		
		iniPos = transform.position - refCam.position;
	}
	
	// Update is called once per frame
	void Update () {	
		// Follows refCam at the starting offset; rotation is not touched.
		transform.position = iniPos + refCam.position;
	}
}
