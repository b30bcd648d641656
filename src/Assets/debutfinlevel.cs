/*
 * Runs the start, game-over and win flow. It reacts to the static GameOver and GameWin flags that
 * rendLvlTrigger sets, using this object's camera and the fade script.
 */
using UnityEngine;

public class debutfinlevel : MonoBehaviour {

	public static bool GameOver;
	public static bool GameWin;
	public FirstPersonDrifter playerScript;
	public CameraFadeOnStart fadeCamScript;
	private bool hasStarted;
	private float timeGameOver;
	public SpriteRenderer textDebut;
	public SpriteRenderer textGameOver;

	public float timeBeforeReload = 5f;

	void Awake ()
	{
	}

	void Update ()
	{
		if(!hasStarted && Input.GetButtonDown("Action"))
		{
			camera.enabled = false;
			fadeCamScript.Fade();
			hasStarted = true;
			textDebut.enabled = false;
		}
		
		// The camera being disabled marks the end sequence as not yet begun, so fading and
		// timestamping happen once. The reload follows timeBeforeReload seconds later.
		if(hasStarted && GameOver && !camera.enabled)
		{
			camera.enabled = true;
			fadeCamScript.Fade();
			timeGameOver = Time.timeSinceLevelLoad;
		}

		else if(hasStarted && GameOver && Time.timeSinceLevelLoad - timeGameOver > timeBeforeReload)
		{
			// Statics survive a level load, so the flags, the held pickup and the room are reset
			// by hand here.
			Application.LoadLevel(Application.loadedLevel);
			GameOver = false;
			GameWin = false;
			pickupsGestion.currentPickup = "none";
			contextualEffects.currentRoom = "cave";
		}
		
		if(hasStarted && GameWin && !camera.enabled)
		{
			camera.enabled = true;
			fadeCamScript.Fade();
			textGameOver.enabled = false;
		}
	}
}
