/*
 * Runs one xUnit test for each game behaviour against the UnityEngine classes in this program.
 * Each test builds a small scene by hand, runs frames with Application.RunFrame and asserts on
 * what the scripts leave visible. The game shares its state through static fields and the static
 * scene list, so the constructor resets them before every test, and the assembly attribute turns
 * parallel runs off. Helpers make objects from engine class names, put a thing in front of the
 * player's eye, and build pickups, doors and a started title.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md, then the rules they rest on.
public class Jobs
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts from an empty scene, nothing
	/// held or aimed at, the cave, no game end and no fog.
	/// </summary>
	public Jobs()
	{
		Application.LoadLevel(0);
		pickupsGestion.currentPickup = pickupsGestion.targetedObj = "none";
		contextualEffects.currentRoom = "cave";
		debutfinlevel.GameOver = debutfinlevel.GameWin = RenderSettings.fog = false;
	}

	static GameObject Make(string name, params string[] components)
	{
		GameObject g = new GameObject(name);
		foreach(string component in components)
		{
			g.AddComponent(component);
		}
		return g;
	}

	/// <summary>
	/// Each frame lasts 0.1 s, and the buttons count as pressed in every one of them.
	/// </summary>
	static void Frames(int count, params string[] buttons)
	{
		for(int i = 0; i < count; i++)
		{
			Application.RunFrame(0.1f, buttons);
		}
	}

	static Vector3 At(float x, float y, float z) => new Vector3(x, y, z);
	static Collider Rock() => Make("rock", "Collider").GetComponent<Collider>();
	static bool State(Component animated, string state) => animated.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

	static Collider Player()
	{
		Collider player = Rock();
		player.gameObject.name = player.tag = "Player";
		return player;
	}

	// A new scene: the player's eye at the origin looks along z at the thing 1.5 ahead.
	static GameObject InSight(string name, string tag, params string[] components)
	{
		// Loading clears the scene, so Pickup and Door drop everything made before them. The
		// static held item survives the load, which DoorRules relies on by setting it first.
		Application.LoadLevel(0);
		Make("eye").AddComponent<pickupsGestion>();
		GameObject g = Make(name, components);
		g.tag = tag;
		// The eye keeps the identity rotation and faces z. A ray from it along z meets this
		// radius-0.5 collider, centred 1.5 ahead, at 1.0.
		g.transform.position = At(0f, 0f, 1.5f);
		return g;
	}

	static floorPickup Pickup(string item, string condition)
	{
		floorPickup pickup = InSight(item, "pickup", "Renderer", "Collider").AddComponent<floorPickup>();
		pickup.pickupString = item;
		pickup.condition = condition;
		pickup.textToDisplay = "take " + item;
		return pickup;
	}

	static door Door(bool first)
	{
		Transform doorCollider = InSight("doorCollider", "door", "Collider").transform;
		door aDoor = Make("door", "AudioSource").AddComponent<door>();
		// The assignment runs right to left: doorGraph goes under the door first, then
		// doorCollider, which keeps its place 1.5 ahead because the door sits at the origin.
		doorCollider.parent = Make("doorGraph", "Animator").transform.parent = aDoor.transform;
		aDoor.isFirstDoor = first;
		return aDoor;
	}

	static debutfinlevel Title()
	{
		debutfinlevel level = Make("title", "Camera").AddComponent<debutfinlevel>();
		level.fadeCamScript = level.gameObject.AddComponent<CameraFadeOnStart>();
		level.textDebut = Make("textDebut", "SpriteRenderer").GetComponent<SpriteRenderer>();
		level.textGameOver = Make("textGameOver", "SpriteRenderer").GetComponent<SpriteRenderer>();
		Frames(1, "Action");
		return level;
	}

	[Fact]
	public void TitleStartsOnActionOnce()
	{
		debutfinlevel level = Title();
		Assert.False(level.camera.enabled || level.textDebut.enabled);
		// The camera is turned back on by hand, so a second Action must neither turn it off nor
		// fade again.
		level.camera.enabled = true;
		Frames(1, "Action");
		Assert.True(level.camera.enabled);
		Assert.Equal(1, level.fadeCamScript.fades);
	}

	[Fact]
	public void AimedThingShowsItsPromptAndIsTaken()
	{
		floorPickup bread = Pickup("transition1", "none");
		SpriteRenderer[] texts = new[] { "take transition1", "door" }.Select(text => Make(text, "SpriteRenderer").GetComponent<SpriteRenderer>()).ToArray();
		foreach(SpriteRenderer text in texts)
		{
			text.gameObject.AddComponent<textScript>().textToDisplay = text.gameObject.name;
			text.color = new Color(1f, 1f, 1f, 0f);
		}
		// Twenty frames, 2 s: the aimed prompt fades in to between 0.6 and 0.7, while the door
		// prompt, not aimed at, stays at 0.
		Frames(20);
		Assert.InRange(texts[0].color.a, 0.6f, 0.7f);
		Assert.Equal(0f, texts[1].color.a);
		Frames(1, "Action");
		Assert.Equal("transition1", pickupsGestion.currentPickup);
		Assert.False(bread.renderer.enabled || bread.collider.enabled);
		Frames(10);
		Assert.True(texts[0].color.a <= 0f);
	}

	[Fact]
	public void PickupRules()
	{
		Pickup("ver", "poisson");
		// ver needs poisson and nothing is held, so nothing may be aimed at or taken.
		Frames(1, "Action");
		Assert.Equal("none none", $"{pickupsGestion.targetedObj} {pickupsGestion.currentPickup}");

		floorPickup emilion = Pickup("emilion", "key");
		// Without the key, emilion is hidden and cannot be hit after one frame. Once the key is
		// held, two Action frames take it.
		Frames(1);
		Assert.False(emilion.renderer.enabled || emilion.collider.enabled);
		pickupsGestion.currentPickup = "key";
		Frames(2, "Action");
		Assert.Equal("emilion", pickupsGestion.currentPickup);

		floorPickup key = Pickup("key", "transition2");
		Make("ring", "Renderer").transform.parent = key.transform;
		pickupsGestion.currentPickup = "transition2";
		Frames(1, "Action");
		Assert.False(key.transform.GetChild(0).renderer.enabled);

		floorPickup meal = Pickup("transition2", "ver");
		meal.oiseau = Make("oiseau", "Animator").transform;
		pickupsGestion.currentPickup = "ver";
		// Taking the meal while holding ver sets the bird's Animator to nomnom.
		Frames(1, "Action");
		Assert.True(State(meal.oiseau, "nomnom"));
	}

	[Fact]
	public void HeldItemFollowsItsPlaceholder()
	{
		handPickup hand = Make("hand").AddComponent<handPickup>();
		Renderer fish = Make("fish", "Renderer").GetComponent<Renderer>();
		fish.transform.parent = hand.transform;
		hand.pickupString = "poisson";
		hand.positionPlaceholder = Make("placeholder").transform;
		hand.positionPlaceholder.position = At(1f, 2f, 3f);
		// LookRotation(up, left) points forward along y. After 60 frames, 6 s, the hand must be at
		// the placeholder and face up, within 0.01 in total.
		hand.positionPlaceholder.rotation = Quaternion.LookRotation(Vector3.up, Vector3.left);
		Frames(60);
		Assert.True(Vector3.Distance(hand.transform.position, At(1f, 2f, 3f)) + Vector3.Distance(hand.transform.forward, Vector3.up) < 0.01f);
		Assert.False(fish.enabled);
		pickupsGestion.currentPickup = "poisson";
		Frames(1);
		Assert.True(fish.enabled);
	}

	[Fact]
	public void DoorOpensAndClosesBehindThePlayer()
	{
		door first = Door(true);
		Collider doorCollider = first.transform.Find("doorCollider").collider;
		// The door in sight opens on Action: its collider goes off and doorGraph plays open.
		Frames(1, "Action");
		Assert.Equal("door", pickupsGestion.targetedObj);
		Assert.False(doorCollider.enabled);
		Assert.True(State(first.transform.Find("doorGraph"), "open"));
		first.gameObject.SendMessage("OnTriggerExit", Rock());
		Assert.False(doorCollider.enabled);
		// Only the player's leaving closes it: the collider comes back on and doorGraph moves to
		// close.
		first.gameObject.SendMessage("OnTriggerExit", Player());
		Assert.True(doorCollider.enabled && State(first.transform.Find("doorGraph"), "close"));

		doorSounds sounds = Make("doorGraph", "AudioSource").AddComponent<doorSounds>();
		sounds.doorClose = new AudioClip();
		// Here doorSounds sits on its own doorGraph, and the message must set the close clip and
		// play it.
		sounds.gameObject.SendMessage("playCloseSound", null);
		Assert.True(sounds.audio.clip == sounds.doorClose && sounds.audio.isPlaying);
	}

	[Fact]
	public void DoorRules()
	{
		// Each case is (first door, held item, expected targetedObj), and the door opens only when
		// that is door. For example, the first door with ver held answers you_need_the_key and
		// stays shut.
		foreach((bool first, string held, string prompt) in new[] { (true, "key", "door"), (true, "emilion", "door"), (true, "ver", "you_need_the_key"), (false, "none", "it_wont_open"), (false, "ver", "door") })
		{
			pickupsGestion.currentPickup = held;
			door aDoor = Door(first);
			Frames(1, "Action");
			Assert.Equal(prompt, pickupsGestion.targetedObj);
			Assert.Equal(prompt != "door", aDoor.transform.Find("doorCollider").collider.enabled);
			// Only the first door plays its sound, and only on the frame with Action: once
			// isPlaying is reset, a frame without Action leaves it off.
			Assert.Equal(first, aDoor.audio.isPlaying);
			aDoor.audio.isPlaying = false;
			Frames(1);
			Assert.False(aDoor.audio.isPlaying);
		}
	}

	[Fact]
	public void TeleporterMovesOnlyThePlayer()
	{
		teleporter gate = Make("gate").AddComponent<teleporter>();
		gate.exit = Make("exit").transform;
		gate.exit.position = At(50f, 0f, 0f);
		gate.destination = "ocean";
		gate.gameObject.SendMessage("OnTriggerEnter", Rock());
		Assert.Equal("cave", contextualEffects.currentRoom);
		Collider player = Player();
		player.transform.position = At(1f, 0f, 1f);
		gate.gameObject.SendMessage("OnTriggerEnter", player);
		// With the gate at the origin, (1, 0, 1) goes to the exit (50, 0, 0) plus that offset and
		// 0.1 up, giving (51, 0.1, 1).
		Assert.True(Vector3.Distance(player.transform.position, At(51f, 0.1f, 1f)) < 0.001f);
		Assert.Equal("ocean", contextualEffects.currentRoom);
	}

	// The three ambient volumes after a while in the room, then which parts are on.
	static string After(string room, Behaviour[] parts)
	{
		contextualEffects.currentRoom = room;
		Frames(12);
		// Runs 12 frames, 1.2 s. The eye is made with no AudioSource, so the three volumes
		// expected are ones that contextualEffects adds.
		return string.Join(" ", parts[0].gameObject.GetComponents<AudioSource>().Select(source => source.volume.ToString("0.0")).Concat(parts.Select(part => part.enabled ? "on" : "off")).Append(RenderSettings.fog ? "fog" : "clear"));
	}

	[Fact]
	public void RoomAmbienceFollowsTheRoom()
	{
		contextualEffects effects = Make("eye", "Camera").AddComponent<contextualEffects>();
		effects.transform.position = At(0f, -1f, 0f);
		Make("camera_marais", "Camera").transform.parent = Make("camera_underwater", "Camera").transform.parent = effects.transform;
		effects.surfaceOcean = Make("surface").transform;
		effects.oceanLight = Make("light", "Light").transform;
		effects.oceanBoundaries = Make("boundaries", "Renderer").transform;
		effects.oceanRondSortie = Make("exit", "SpriteRenderer").transform;
		Behaviour[] parts = { effects.camera, effects.transform.Find("camera_marais").camera, effects.transform.Find("camera_underwater").camera, effects.oceanLight.light, effects.oceanBoundaries.renderer, effects.oceanRondSortie.renderer };
		parts[1].enabled = parts[2].enabled = parts[3].enabled = parts[4].enabled = parts[5].enabled = false;
		// In the cave the first ambience is full and only the main camera is on. In marecage the
		// second plays at 0.1, with the marais camera and fog.
		Assert.Equal("1.0 0.0 0.0 on off off off off off clear", After("cave", parts));
		Assert.Equal("0.0 0.1 0.0 on on off off off off fog", After("marecage", parts));
		Assert.Equal("0.0 0.0 0.0 on off off off off off clear", After("grotte", parts));
		// The ocean, under the surface, swaps the main camera for the underwater one and turns on
		// light, boundaries and exit ring. Above the surface, at y 1, all of it goes back off.
		Assert.Equal("0.0 0.0 1.0 off off on on on on clear", After("ocean", parts));
		effects.transform.position = At(0f, 1f, 0f);
		Assert.Equal("0.0 0.0 0.0 on off off off off off clear", After("ocean", parts));
	}

	[Fact]
	public void LossReloadsTheLevelAfterItsTime()
	{
		debutfinlevel level = Title();
		pickupsGestion.currentPickup = "key";
		contextualEffects.currentRoom = "ocean";
		Make("end").AddComponent<rendLvlTrigger>().gameObject.SendMessage("OnTriggerEnter", Player());
		// After 49 frames, 4.9 s, holding key rather than emilion has lost the game: the title
		// camera is back and a second fade has run, but no reload has happened yet.
		Frames(49);
		Assert.True(debutfinlevel.GameOver && level.camera.enabled && GameObject.Find("title") != null);
		Assert.Equal(2, level.fadeCamScript.fades);
		// By 5.2 s the level has been loaded again: the title object is gone and the static state
		// is back to its start.
		Frames(3);
		Assert.Null(GameObject.Find("title"));
		Assert.Equal("none cave False False", $"{pickupsGestion.currentPickup} {contextualEffects.currentRoom} {debutfinlevel.GameOver} {debutfinlevel.GameWin}");
	}

	[Fact]
	public void WinOnlyForThePlayerHoldingEmilion()
	{
		debutfinlevel level = Title();
		GameObject end = Make("end").AddComponent<rendLvlTrigger>().gameObject;
		end.SendMessage("OnTriggerEnter", Rock());
		Assert.False(debutfinlevel.GameOver || debutfinlevel.GameWin);
		pickupsGestion.currentPickup = "emilion";
		end.SendMessage("OnTriggerEnter", Player());
		Frames(1);
		Assert.Equal("True False True False", $"{debutfinlevel.GameWin} {debutfinlevel.GameOver} {level.camera.enabled} {level.textGameOver.enabled}");
	}

	[Fact]
	public void BirdEatsTheWormAndGivesTheKeyOnce()
	{
		animEventsOiseau bird = Make("oiseau", "Animator").AddComponent<animEventsOiseau>();
		bird.worm = Make("worm", "Renderer").transform;
		bird.wormParticles = Make("particles").transform;
		bird.Key = Make("key").transform;
		Frames(1);
		Assert.False(bird.worm.renderer.enabled);
		bird.GetComponent<Animator>().SetTrigger("nomnom");
		Frames(1);
		Assert.True(bird.worm.renderer.enabled);
		// Entering nomnom2 hides the worm again and copies the particle object.
		bird.GetComponent<Animator>().Play("nomnom2");
		Frames(1);
		Assert.False(bird.worm.renderer.enabled);
		Assert.NotNull(GameObject.Find("particles(Clone)"));
		bird.GetComponent<Animator>().Play("ouvreBec");
		Frames(1);
		GameObject key = GameObject.Find("key(Clone)");
		// With bird and worm both at the origin, the key copy must appear at (0.7, 0, 0.7).
		Assert.True(Vector3.Distance(key.transform.position, At(0.7f, 0f, 0.7f)) < 0.001f);
		key.name = "taken";
		Frames(2);
		Assert.Null(GameObject.Find("key(Clone)"));
	}

	[Fact]
	public void ThingsAppearWithWhatIsHeld()
	{
		Renderer worm = Make("worm", "Renderer").AddComponent<appearOnlyIf>().renderer;
		Light glow = Make("glow", "Light").AddComponent<lightOnlyIf>().light;
		Renderer bread = Make("bread", "Renderer").AddComponent<boutdepainalafin>().renderer;
		ParticleSystem crumbs = Make("crumbs", "ParticleSystem").AddComponent<particulesBread>().particleSystem;
		crumbs.Play();
		// With transition1 held, worm and glow are off while the bread shows and the crumbs play.
		// With ver, worm and glow come on and the crumbs stop.
		pickupsGestion.currentPickup = "transition1";
		Frames(1);
		Assert.Equal("False False True True", $"{worm.enabled} {glow.enabled} {bread.enabled} {crumbs.isPlaying}");
		pickupsGestion.currentPickup = "ver";
		Frames(1);
		Assert.Equal("True True True False", $"{worm.enabled} {glow.enabled} {bread.enabled} {crumbs.isPlaying}");
	}

	[Fact]
	public void LanternFishSwimsThenLightsWhenHeld()
	{
		poissonLanterne_pickup fish = Make("fish", "Collider").AddComponent<poissonLanterne_pickup>();
		fish.collider.enabled = false;
		fish.targets = new[] { Make("first").transform, Make("last").transform };
		fish.targets[0].position = At(2f, 0f, 1f);
		fish.targets[1].position = At(4f, 0f, 0f);
		fish.partikle = Make("particles", "ParticleSystem").transform;
		pickupsGestion.currentPickup = "transition1";
		// With transition1 held, 100 frames, 10 s, bring the fish within 0.3 of its last target,
		// with its collider and particles on.
		Frames(100);
		Assert.True(Vector3.Distance(fish.transform.position, fish.targets[1].position) < 0.3f);
		Assert.True(fish.collider.enabled && fish.partikle.particleSystem.isPlaying);

		Light held = Make("held fish", "Light").AddComponent<inhandLightPoisson>().light;
		held.range = 2f;
		Frames(1);
		Assert.False(held.enabled);
		pickupsGestion.currentPickup = "poisson";
		contextualEffects.currentRoom = "grotte";
		Frames(1);
		// Held in the grotto, the light is on with range 6. Back in the cave it returns to its own
		// 2.
		Assert.True(held.enabled && held.range == 6f);
		contextualEffects.currentRoom = "cave";
		Frames(1);
		Assert.Equal(2f, held.range);
	}

	[Fact]
	public void ScarabSingsNearTheFishInTheGrotto()
	{
		Player();
		scarabeeBehaviour scarab = Make("scarab").AddComponent<scarabeeBehaviour>();
		Make("body").transform.parent = scarab.transform;
		scarab.transform.position = At(4f, 0f, 0f);
		scarab.insectNoise = new AudioClip();
		pickupsGestion.currentPickup = "poisson";
		contextualEffects.currentRoom = "grotte";
		Frames(1);
		// At 4 from the only Player object, with the fish held in the grotto, the scarab plays at
		// full volume and turns. At 6 it goes silent.
		Assert.Equal(1f, scarab.audio.volume);
		Assert.NotEqual(Quaternion.identity, scarab.transform.rotation);
		scarab.transform.position = At(6f, 0f, 0f);
		Frames(1);
		Assert.Equal(0f, scarab.audio.volume);
	}

	[Fact]
	public void WaterDropsAndSplash()
	{
		sonsWaterDrops drops = Make("drops", "AudioSource").AddComponent<sonsWaterDrops>();
		drops.drops = new[] { new AudioClip(), new AudioClip() };
		contextualEffects.currentRoom = "marecage";
		// Three seconds in marecage play no drop, while three seconds in the cave play one of the
		// two clips.
		Frames(30);
		Assert.False(drops.audio.isPlaying);
		contextualEffects.currentRoom = "cave";
		Frames(30);
		Assert.True(drops.audio.isPlaying && drops.drops.Contains(drops.audio.clip));

		Transform player = Player().transform;
		AudioSource splash = Make("surface", "AudioSource").AddComponent<waterSurfaceSound>().audio;
		// With the surface at the origin, only going from above to below it (1 to -1) splashes.
		// Staying under (-1 to -2) or rising does not.
		foreach(float y in new[] { 1f, -1f, -2f, 1f, -1f })
		{
			splash.isPlaying = false;
			player.position = At(0f, y, 0f);
			Frames(1);
			Assert.Equal(y == -1f, splash.isPlaying);
		}
	}

	[Fact]
	public void LightsPulseAroundTheirAlpha()
	{
		SpriteRenderer ray = Make("ray", "SpriteRenderer").AddComponent<rayonLumiere>().GetComponent<SpriteRenderer>();
		SpriteRenderer ring = Make("ring", "SpriteRenderer").AddComponent<rondLumiere>().GetComponent<SpriteRenderer>();
		ray.color = ring.color = new Color(1f, 1f, 1f, 0.4f);
		float[] alphas = Enumerable.Range(0, 40).SelectMany(i => { Frames(1); return new[] { ray.color.a, ring.color.a }; }).ToArray();
		// Over 40 frames both alphas stay within 0.2 of the starting 0.4, yet swing by more than
		// 0.2, and the ray also turns.
		Assert.All(alphas, alpha => Assert.InRange(alpha, 0.2f, 0.6f));
		Assert.True(alphas.Max() - alphas.Min() > 0.2f);
		Assert.NotEqual(Quaternion.identity, ray.transform.rotation);
	}

	[Fact]
	public void PortalCamerasFollowTheirReference()
	{
		testPortalCam turning = Make("turning").AddComponent<testPortalCam>();
		testPortalCam2 moving = Make("moving").AddComponent<testPortalCam2>();
		turning.refCam = moving.refCam = Make("camera").transform;
		moving.transform.position = At(1f, 0f, 0f);
		Frames(1);
		// The reference moves to x 5 and turns to face -x. moving keeps its offset of 1 along x
		// unrotated, landing at 6, while turning copies the rotation.
		moving.refCam.position = At(5f, 0f, 0f);
		moving.refCam.rotation = Quaternion.LookRotation(Vector3.left, Vector3.up);
		Frames(1);
		Assert.Equal(6f, moving.transform.position.x, 3);
		Assert.Equal(moving.refCam.rotation, turning.transform.rotation);
	}

	[Fact]
	public void RenderQueuesSetAtAwake()
	{
		Renderer renderer = Make("sea", "Renderer").AddComponent<SetRenderQueue>().renderer;
		renderer.materials = new[] { new Material(), new Material() };
		Frames(1);
		// After the first frame, the first material's queue is 3000 and the second is left at 0.
		Assert.Equal(new[] { 3000, 0 }, renderer.materials.Select(material => material.renderQueue));
	}
}
