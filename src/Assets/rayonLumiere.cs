using UnityEngine;

public class rayonLumiere : MonoBehaviour {

	float randomStart;
	float baseAlpha;

	// Use this for initialization
	void Start () {

		randomStart = Random.Range(0f, 3.14f);
		baseAlpha = GetComponent<SpriteRenderer>().color.a;
	}
	
	// Update is called once per frame
	void Update () {

		transform.Rotate(Vector3.left, 2f*Time.deltaTime);
		// Alpha swings between 0.5 and 1.5 times the start alpha; randomStart offsets the phase
		// per instance.
		GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, ((0.5f*Mathf.Sin(Time.timeSinceLevelLoad + randomStart)) + 1f)*baseAlpha);
	}
}
