/*
 * Polls the Animator's base layer each frame: the worm shows during "nomnom", hides and spawns
 * particles at "nomnom2", and a Key spawns once at "ouvreBec".
 */
using UnityEngine;

public class animEventsOiseau : MonoBehaviour
{

	public Transform worm;
	public Transform wormParticles;
	public Transform Key;
	private Animator animator;
	/// <summary>
	/// Latch so the Key is instantiated only on the first frame "ouvreBec" is seen, not on every
	/// frame of that state.
	/// </summary>
	private bool startsAnimBec = true;

	// Use this for initialization
	void Start ()
	{
		worm.renderer.enabled = false;
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("nomnom") && !worm.renderer.enabled)
		{
			worm.renderer.enabled = true;			
		}
		else if(animator.GetCurrentAnimatorStateInfo(0).IsName("nomnom2") && worm.renderer.enabled)
		{
			worm.renderer.enabled = false;  
			Instantiate(wormParticles, worm.position, Quaternion.identity);
		}

		else if(animator.GetCurrentAnimatorStateInfo(0).IsName("ouvreBec") && startsAnimBec)
		{
			Instantiate(Key, worm.position + new Vector3(0.7f, 0f, 0.7f), Random.rotation);
			startsAnimBec = false;
		}
	}
}
