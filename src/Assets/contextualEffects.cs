/*
 * Reacts to the static currentRoom string by cross-fading three looping ambient sources and
 * switching fog, cameras, a light and ocean visuals. Start creates every source at volume zero and
 * plays it, so Update only has to ramp volumes. In "ocean", this object's height against
 * surfaceOcean chooses between the underwater and surface setups. A room name with no branch fades
 * all ambiences out.
 */
using UnityEngine;

public class contextualEffects : MonoBehaviour
{

	/// <summary>
	/// Shared room name: teleporter writes its destination here on entry, and debutfinlevel resets
	/// it to "cave" on reload.
	/// </summary>
	public static string currentRoom = "cave";
	public Transform surfaceOcean;
	public Transform oceanLight;
	public Transform oceanBoundaries;
	public Transform oceanRondSortie;
	public Transform limitesMarecage;

	private AudioSource ambientCaveSource;
	private static AudioSource ambientOceanSource;
	private AudioSource ambientMaraisSource;

	public AudioClip ambientCave;
	public AudioClip ambientOcean;
	public AudioClip ambientMarais;

	// Use this for initialization
	void Start ()
	{
		RenderSettings.fog = false;

		//MISE EN PLACE D'AMBIENCE SONORES
		ambientCaveSource = gameObject.AddComponent("AudioSource") as AudioSource;
		ambientCaveSource.clip = ambientCave;
		ambientCaveSource.loop = true;
		ambientCaveSource.volume = 0;
		ambientCaveSource.Play();

		ambientMaraisSource = gameObject.AddComponent("AudioSource") as AudioSource;
		ambientMaraisSource.clip = ambientMarais;
		ambientMaraisSource.loop = true;
		ambientMaraisSource.volume = 0;
		ambientMaraisSource.Play();

		ambientOceanSource = gameObject.AddComponent("AudioSource") as AudioSource;
		ambientOceanSource.clip = ambientOcean;
		ambientOceanSource.loop = true;
		ambientOceanSource.volume = 0;
		ambientOceanSource.Play();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(currentRoom == "cave")
		{
			// Rises by deltaTime each frame, so from zero it reaches full volume in about one
			// second.
			if(ambientCaveSource.volume < 1)
			{
				ambientCaveSource.volume += Time.deltaTime;
			}

			if(ambientMaraisSource.volume > 0)
			{
				ambientMaraisSource.volume -= Time.deltaTime;
			}

			if(ambientOceanSource.volume > 0)
			{
				ambientOceanSource.volume -= Time.deltaTime;
			}
		}

		else if(currentRoom == "marecage")
		{
			if(ambientCaveSource.volume > 0)
			{
				ambientCaveSource.volume -= Time.deltaTime;
			}
			
			// The marsh ambience stops rising near 0.1 and climbs ten times slower, so from zero
			// it also takes about one second.
			if(ambientMaraisSource.volume < 0.1f)
			{
				ambientMaraisSource.volume += 0.1f*Time.deltaTime;
			}
			
			if(ambientOceanSource.volume > 0)
			{
				ambientOceanSource.volume -= Time.deltaTime;
			}
		}

		else if(currentRoom == "ocean")
		{
			if(ambientCaveSource.volume > 0)
			{
				ambientCaveSource.volume -= Time.deltaTime;
			}
			
			if(ambientMaraisSource.volume > 0)
			{
				ambientMaraisSource.volume -= Time.deltaTime;
			}

			// The ocean ambience rises only below surfaceOcean; above it, it fades like the
			// others.
			if(transform.position.y < surfaceOcean.position.y)
			{
				if(ambientOceanSource.volume < 1)
				{
					ambientOceanSource.volume += Time.deltaTime;
				}
			}

			else
			{
				if(ambientOceanSource.volume > 0)
				{
					ambientOceanSource.volume -= Time.deltaTime;
				}
			}
		}

		else //aucune
		{
			if(ambientCaveSource.volume > 0)
			{
				ambientCaveSource.volume -= Time.deltaTime;
			}
			
			if(ambientMaraisSource.volume > 0)
			{
				ambientMaraisSource.volume -= Time.deltaTime;
			}
			
			if(ambientOceanSource.volume > 0)
			{
				ambientOceanSource.volume -= Time.deltaTime;
			}
		}



		//BROUILLARDS
		if(RenderSettings.fog && currentRoom != "marecage")
		{
			RenderSettings.fog = false;
			transform.Find("camera_marais").camera.enabled = false; // disable camera only when exiting
		}

		if(currentRoom == "ocean") // ocean
		{
			// The light's enabled flag doubles as the underwater state, so the camera and visual
			// swap runs once per crossing instead of every frame.
			if(transform.position.y < surfaceOcean.position.y && !oceanLight.light.enabled) // sous l'eau
			{
				oceanLight.light.enabled = true;
				transform.Find("camera_underwater").camera.enabled = true;
				transform.camera.enabled = false;
				oceanBoundaries.GetComponent<Renderer>().enabled = true;
				oceanRondSortie.GetComponent<SpriteRenderer>().enabled = true;
			}

			else if(transform.position.y > surfaceOcean.position.y && oceanLight.light.enabled) // hors de l'eau
			{
				oceanLight.light.enabled = false;
				transform.Find("camera_underwater").camera.enabled = false;
				transform.camera.enabled = true;
				oceanBoundaries.GetComponent<Renderer>().enabled = false;
				oceanRondSortie.GetComponent<SpriteRenderer>().enabled = false;
			}
		}

		else if(currentRoom == "marecage" && !RenderSettings.fog)
		{
			RenderSettings.fog = true;
			transform.Find("camera_marais").camera.enabled = true;
		}

	}
}
