// The start: does the Unity engine's part (makes the objects that the scene would hold, runs frames) and plays the game's main path to the win.
using System;
using System.Linq;
using UnityEngine;

// The player stands at the origin. Its Collider is passed by hand to the triggers below, which in
// the tests act only for an object tagged Player.
GameObject player = Make("Player", default, null, "Collider");
player.tag = "Player";
player.AddComponent<FirstPersonDrifter>();
Collider playerCollider = player.GetComponent<Collider>();
// The camera sits 1.5 above the player in world terms. The pickupsGestion on it aims from here, as
// the tests' eye does.
GameObject cam = Make("Main Camera", new Vector3(0f, 1.5f, 0f), player.transform, "Camera");
cam.AddComponent<pickupsGestion>();
contextualEffects effects = cam.AddComponent<contextualEffects>();
Vector3 far = new Vector3(0f, -100f, 0f);
// The names and the parenting under the camera match what the room test builds for
// contextualEffects.
Camera[] cameras = new[] { "camera_marais", "camera_underwater" }.Select(name => Make(name, far, cam.transform, "Camera").GetComponent<Camera>()).ToArray();
// The surface at y 5 lies above the camera's y 1.5, which the room test shows is what lets the
// ocean room turn the underwater view on.
effects.surfaceOcean = Make("surfaceOcean", new Vector3(0f, 5f, 0f), null).transform;
effects.oceanLight = Make("oceanLight", far, null, "Light").transform;
effects.oceanBoundaries = Make("oceanBoundaries", far, null, "Renderer").transform;
effects.oceanRondSortie = Make("oceanRondSortie", far, null, "SpriteRenderer").transform;
cameras[0].enabled = cameras[1].enabled = effects.oceanLight.light.enabled = effects.oceanBoundaries.renderer.enabled = effects.oceanRondSortie.renderer.enabled = false;

debutfinlevel level = Make("title camera", far, null, "Camera").AddComponent<debutfinlevel>();
level.fadeCamScript = level.gameObject.AddComponent<CameraFadeOnStart>();
level.textDebut = Make("textDebut", far, null, "SpriteRenderer").GetComponent<SpriteRenderer>();
level.textGameOver = Make("textGameOver", far, null, "SpriteRenderer").GetComponent<SpriteRenderer>();
// One faded-out prompt is made for door and for each "take_" + item name that Pickup gives, and
// Look reports any whose alpha rises above 0.
textScript[] prompts = "door take_transition1 take_poisson take_ver take_transition2 take_key take_emilion".Split(' ').Select(text => Make(text, far, null, "SpriteRenderer").AddComponent<textScript>()).ToArray();
foreach(textScript prompt in prompts)
{
	prompt.textToDisplay = prompt.gameObject.name;
	prompt.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
}

// The things lie around the player's camera, none straight ahead; the key's spot is beside the worm.
Vector3 Spot(int i) => new Vector3(1.5f * MathF.Sin((i + 0.5f) * MathF.PI / 4f), 1.5f, 1.5f * MathF.Cos((i + 0.5f) * MathF.PI / 4f));
// Spot(i) lies 1.5 from the camera in 45° steps from 22.5°, e.g. Spot(0) ≈ (0.57, 1.5, 1.39). A
// pickup of radius 0.5 at 1.5 spans only about 19.5° each side, so a ray aimed at one spot misses
// its neighbours.
floorPickup bread = Pickup("transition1", "none", Spot(1));
floorPickup fish = Pickup("poisson", "transition1", new Vector3(4f, 1.5f, 4f));
// The fish starts off so it cannot be aimed at. The wait below ends once it has swum to its last
// target and its collider comes on.
fish.collider.enabled = false;
poissonLanterne_pickup swim = fish.gameObject.AddComponent<poissonLanterne_pickup>();
swim.targets = new[] { Make("fish spot", Spot(2), null).transform };
swim.partikle = Make("fish particles", far, null, "ParticleSystem").transform;
floorPickup worm = Pickup("ver", "poisson", Spot(3));
floorPickup meal = Pickup("transition2", "ver", Spot(4));
animEventsOiseau bird = Make("oiseau", far, null, "Animator").AddComponent<animEventsOiseau>();
meal.oiseau = bird.transform;
bird.worm = Make("worm", Spot(5) - new Vector3(0.7f, 0f, 0.7f), null, "Renderer").transform;
bird.wormParticles = Make("wormParticles", far, null, "ParticleSystem").transform;
// The bird's key is a copy of this far-off template, found later as key(Clone). The ring child is
// copied along with it.
bird.Key = Pickup("key", "transition2", far).transform;
Make("key ring", far, bird.Key, "Renderer");
floorPickup emilion = Pickup("emilion", "key", Spot(6));
door[] doors = new[] { Spot(0), Spot(7) }.Select(spot => Make("door", spot, null, "Collider", "AudioSource").AddComponent<door>()).ToArray();
foreach(door aDoor in doors)
{
	// At radius 3 this collider holds the camera, 1.5 away, so Physics.Raycast never hits the door
	// itself and rays reach the 0.5 doorCollider child tagged door.
	aDoor.collider.radius = 3f;
	Make("doorCollider", aDoor.transform.position, aDoor.transform, "Collider").tag = "door";
	Make("doorGraph", aDoor.transform.position, aDoor.transform, "Animator");
}
doors[0].isFirstDoor = true;
teleporter toOcean = Make("teleporter", default, null).AddComponent<teleporter>();
toOcean.exit = Make("ocean entry", new Vector3(100f, 0f, 0f), null).transform;
toOcean.destination = "ocean";
rendLvlTrigger end = Make("end", far, null).AddComponent<rendLvlTrigger>();

Application.RunFrame(0.1f, "Action");
Say("pressed Action at the title", $"title camera on {level.camera.enabled}, title shown {level.textDebut.enabled}, fades {level.fadeCamScript.fades}");
Act(doors[0].transform.Find("doorCollider"));
// Nothing here raises trigger messages, so leaving the first door is sent by hand with the
// player's collider.
doors[0].gameObject.SendMessage("OnTriggerExit", playerCollider);
Say("walked out of the first door", $"closing {doors[0].transform.Find("doorGraph").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("close")}");
Act(bread.transform);
// Allows at most 200 frames of 0.1 s, 20 s, for the fish to swim now that transition1 is held.
for(int i = 0; i < 200 && !fish.collider.enabled; i++)
{
	Application.RunFrame(0.1f);
}
Say("waited", "the lantern fish swam to its last spot");
Act(fish.transform);
Act(worm.transform);
Act(meal.transform);
// Taking transition2 set the bird's trigger "nomnom"; its controller then goes on to "nomnom2" and "ouvreBec".
foreach(string state in new[] { "nomnom", "nomnom2", "ouvreBec" })
{
	// This Animator has no controller to follow, so the later states are set with Play.
	if(state != "nomnom")
	{
		bird.GetComponent<Animator>().Play(state);
	}
	Application.RunFrame(0.1f);
	Say("the bird's animator is in " + state, $"worm shown {bird.worm.renderer.enabled}, key given {GameObject.Find("key(Clone)") != null}");
}
Say("looked at emilion", "prompt " + Look(emilion.transform));
Act(GameObject.Find("key(Clone)").transform);
Act(emilion.transform);
Act(doors[1].transform.Find("doorCollider"));
// From the teleporter at the origin the player lands at about (100, 0.1, 0), which puts the camera
// at y 1.6, under the surface at y 5.
toOcean.gameObject.SendMessage("OnTriggerEnter", playerCollider);
Application.RunFrame(0.1f);
Say("walked into the teleporter", $"under water camera on {cameras[1].enabled}");
end.gameObject.SendMessage("OnTriggerEnter", playerCollider);
Application.RunFrame(0.1f);
Say("walked into the end trigger", (debutfinlevel.GameWin ? "win" : "loss") + $", title camera on {level.camera.enabled}");

GameObject Make(string name, Vector3 position, Transform parent, params string[] components)
{
	GameObject g = new GameObject(name);
	// The parent is set before the position, because the position setter turns the world value
	// into a local one against the parent present at that moment.
	g.transform.parent = parent;
	g.transform.position = position;
	foreach(string component in components)
	{
		g.AddComponent(component);
	}
	return g;
}

floorPickup Pickup(string item, string condition, Vector3 position)
{
	floorPickup pickup = Make(item, position, null, "Renderer", "Collider").AddComponent<floorPickup>();
	pickup.tag = "pickup";
	pickup.pickupString = item;
	pickup.condition = condition;
	pickup.textToDisplay = "take_" + item;
	return pickup;
}

// Turns the player's camera to the target for a second; returns the prompts that the scripts faded in.
string Look(Transform target)
{
	cam.transform.rotation = Quaternion.LookRotation(target.position - cam.transform.position, Vector3.up);
	for(int i = 0; i < 10; i++)
	{
		Application.RunFrame(0.1f);
	}
	return string.Join(", ", prompts.Where(p => p.GetComponent<SpriteRenderer>().color.a > 0f).Select(p => p.textToDisplay).DefaultIfEmpty("none"));
}

// A thing taken or a door opened has its collider off.
void Act(Transform thing)
{
	Say("looked at " + thing.gameObject.name, "prompt " + Look(thing));
	Application.RunFrame(0.1f, "Action");
	Say("pressed Action", thing.collider.enabled ? "nothing happened" : thing.gameObject.name + (thing.tag == "door" ? " open" : " taken"));
}

void Say(string did, string result)
{
	Console.WriteLine($"{did}: {result} [holding {pickupsGestion.currentPickup}, room {contextualEffects.currentRoom}]");
}
