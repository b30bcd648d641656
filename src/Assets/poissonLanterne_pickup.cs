/*
 * While currentPickup is "transition1", moves through targets in order, then enables its collider
 * and starts the particles.
 */
using UnityEngine;

public class poissonLanterne_pickup : MonoBehaviour {

	public Transform[] targets;
	private int currentTarget = 0;
	public Transform partikle;

	// Use this for initialization
	void Start () {
		partikle.GetComponent<ParticleSystem>().Stop();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(pickupsGestion.currentPickup == "transition1")
		{
			if(Vector3.Distance(transform.position, targets[currentTarget].position) > 0.3f)
			{
				// Lerping by 1.5 × deltaTime closes a fraction of the gap each frame, so movement
				// slows near a target. Within 0.3 units, the next target is chosen.
				transform.position = Vector3.Lerp(transform.position, targets[currentTarget].position, 1.5f*Time.deltaTime);
				transform.rotation = Quaternion.LookRotation(Vector3.up, -targets[currentTarget].position + transform.position);
			}

			else
			{
				if(currentTarget < targets.Length-1)
				{
					currentTarget++;
				}

				else
				{
					// Guarded by the collider flag so the particles start only once.
					if(!collider.enabled)
					{
						collider.enabled = true;
						partikle.GetComponent<ParticleSystem>().Play();
					}
				}
			}
		}
	}
}
