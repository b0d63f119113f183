// The host's part: the scenes "Title" and "MAIN" built in code, as the Editor's scene files would be.
// Placeholder art: generated sphere meshes with vertex colours, blank textures, plain materials.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by constructing its objects and setting their components' public fields
/// directly. Objects meant only to be copied are taken out of the scene with Engine.Prefab.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The height used for things on a planet's surface. Ship, beacons, rings and killzone sit at
	/// PlanetRadius + 1 from their pivot's origin, the mob at + 1.5 and the grass shell at + 0.1.
	/// </summary>
	public const float PlanetRadius = 8;

	public static void Register()
	{
		// Register only stores the builders. Each one runs when Engine loads the scene of that
		// name, and Program loads Title first.
		Engine.Register("Title", BuildTitle);
		Engine.Register("MAIN", BuildMain);
	}

	/// <summary>
	/// The parent is set with worldPositionStays false before the local values, so localPosition
	/// and localRotation are relative to the parent. A null rotation means identity.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3 localPosition = default, Quaternion? localRotation = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		g.transform.localPosition = localPosition;
		g.transform.localRotation = localRotation ?? Quaternion.identity;
		return g;
	}

	/// <summary>
	/// The RectTransform is added before the UI component. The ScoreBar later reads its
	/// rectTransform, which Image takes as transform cast to RectTransform.
	/// </summary>
	static T UI<T>(string name, Transform parent = null) where T : Behaviour, new()
	{
		GameObject g = Make(name, parent);
		g.AddComponent<RectTransform>();
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Makes a Text object at the top level, not under any canvas.
	/// </summary>
	static Text Label(string name, string text) { Text t = UI<Text>(name); t.text = text; return t; }

	/// <summary>
	/// Trigger spheres are used for beacons, rings and the killzone, and solid ones for the ship
	/// collider and the meteor.
	/// </summary>
	static SphereCollider Sphere(GameObject g, float radius, bool trigger)
	{
		SphereCollider c = g.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// Each sound is a prefab, kept out of the scene, with an AudioSource and a DestroyAfterTime of
	/// 1 second. SoundManager therefore holds a template, not a playing object.
	/// </summary>
	static GameObject Sound(string name)
	{
		GameObject g = Make(name);
		g.AddComponent<AudioSource>();
		g.AddComponent<DestroyAfterTime>().m_TimeBeforeDestruction = 1;
		return Engine.Prefab(g);
	}

	// Poles on the x axis, so the ships' paths round the equator meet even vertices.
	static Mesh SphereMesh(float radius, int rings = 16, int segments = 32)
	{
		// With the defaults there are (16 + 1) × (32 + 1) = 561 vertices. The last column repeats
		// the first at phi 360°, and the first and last rows each fall on a pole.
		List<Vector3> vertices = new List<Vector3>();
		List<int> triangles = new List<int>();
		for (int i = 0; i <= rings; i++)
			for (int j = 0; j <= segments; j++)
			{
				// theta runs from 0° to 180° along x, from pole to pole, and phi runs from 0° to
				// 360° around it. At i = 8 of 16, theta is 90° and x is 0, so the row is the
				// equator in the y-z plane. With j = 8 of 32, phi is 90° and the vertex is (0, 0,
				// radius).
				float theta = Mathf.Deg2Rad * 180f * i / rings, phi = Mathf.Deg2Rad * 360f * j / segments;
				vertices.Add(new Vector3(System.MathF.Cos(theta), System.MathF.Sin(theta) * System.MathF.Cos(phi), System.MathF.Sin(theta) * System.MathF.Sin(phi)) * radius);
			}
		for (int i = 0; i < rings; i++)
			for (int j = 0; j < segments; j++)
			{
				// a is vertex j of row i, and b is the same column one row on; each row is
				// segments + 1 wide. Each quad gives two triangles: for i = 0, j = 0 they are 0,
				// 33, 1 and 1, 33, 34. The defaults give 16 × 32 × 2 = 1024 triangles.
				int a = i * (segments + 1) + j, b = a + segments + 1;
				triangles.AddRange(new[] { a, b, a + 1, a + 1, b, b + 1 });
			}
		// Every vertex starts black, so Program's mesh summary reports 0 red and 0 green until
		// colours are written.
		return new Mesh { vertices = vertices.ToArray(), triangles = triangles.ToArray(), colors = Enumerable.Repeat(new Color(0, 0, 0), vertices.Count).ToArray() };
	}

	/// <summary>
	/// One object carries the title manager, escape handling and the cursor change. A fade, the
	/// music and two labels sit beside it at the top level.
	/// </summary>
	static void BuildTitle()
	{
		GameObject title = Make("TitleScreen");
		title.AddComponent<TitleScreenManager>();
		title.AddComponent<EscapeToQuit>();
		// The texture is named so that the look command can report the cursor by name once it is
		// set.
		title.AddComponent<ChangeCursor>().m_Cursor = new Texture2D(32, 32) { name = "cursor" };
		FadeInOut fade = Make("Fade").AddComponent<FadeInOut>();
		// BlackPlane is made at the top level, not under Fade; only this reference links the two.
		fade.mBlackPlane = UI<Image>("BlackPlane");
		// There is no delay before the fade out here, and the fade lasts half a second. MAIN uses
		// a delay of 1 and leaves the duration at its default.
		fade.mFadeOutAfterDelay = 0;
		fade.mFadeDuration = 0.5f;
		GameObject music = Make("TitleMusic");
		music.AddComponent<AudioSource>();
		music.AddComponent<FAdeOutTitleMusic>();
		Label("Title", "PLANETS");
		Text press = Label("PressAnyKey", "press any key");
		// The prompt's alpha moves between 0.2 and 1 at speed 1.
		BlinkUIText blink = press.gameObject.AddComponent<BlinkUIText>();
		blink.m_MinA = 0.2f;
		blink.m_MaxA = 1;
		blink.m_Speed = 1;
	}

	/// <summary>
	/// Prefabs come first so that the ship, score and sound fields can point at them. Everything
	/// else stays in the scene once built.
	/// </summary>
	static void BuildMain()
	{
		MainApplication main = Make("MainApplication").AddComponent<MainApplication>();
		Make("EscapeToQuit").AddComponent<EscapeToQuit>();

		// Prefabs, kept out of the scene.
		GameObject crystalPrefab = Make("Crystal");
		crystalPrefab.AddComponent<Crystal>();
		crystalPrefab.AddComponent<Rotate>().m_Rotation = new Vector3(0, 90, 0);
		Engine.Prefab(crystalPrefab);
		// The trail prefab is an empty object.
		GameObject trailPrefab = Engine.Prefab(Make("Trail"));
		GameObject deathPrefab = Make("DeathEffect");
		deathPrefab.AddComponent<ParticleSystem>();
		deathPrefab.AddComponent<DestroyAfterTime>().m_TimeBeforeDestruction = 2;
		Engine.Prefab(deathPrefab);
		// Two flower prefabs, A then B, each with a FlowerItem. FlowerSpawner receives them in
		// that order.
		GameObject[] flowers = new[] { "FlowerA", "FlowerB" }.Select(n => { GameObject f = Make(n); f.AddComponent<FlowerItem>(); return Engine.Prefab(f); }).ToArray();

		// Camera.
		GameObject cam = Make("Main Camera");
		// The MainCamera tag is how Camera.main finds this camera.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		CameraBehaviour camBehaviour = cam.AddComponent<CameraBehaviour>();
		camBehaviour.m_BufferLookat = Make("CameraBuffer").transform;
		// CrystalAnchor follows the camera as its child: one unit right, half a unit down and
		// three ahead in camera space.
		camBehaviour.m_CrystalPos = Make("CrystalAnchor", cam.transform, new Vector3(1, -0.5f, 3)).transform;

		// The ship under its rotater.
		GameObject rotater = Make("ShipRotater");
		// The ship sits 9 units (PlanetRadius + 1) above its rotater's origin, so turning the
		// rotater carries it round a circle of radius 9 about that point.
		GameObject shipObject = Make("Ship", rotater.transform, new Vector3(0, PlanetRadius + 1, 0));
		Ship ship = shipObject.AddComponent<Ship>();
		GetVertexCast cast = shipObject.AddComponent<GetVertexCast>();
		// The cast point is 5 units above the ship in the ship's own frame, which puts it 14 units
		// from the rotater's origin.
		cast.m_CastStartPoint = Make("CastPoint", shipObject.transform, new Vector3(0, 5, 0)).transform;
		shipObject.AddComponent<FlowerSpawner>().m_FlowerPrefab = flowers;
		ShipAnimController anim = shipObject.AddComponent<ShipAnimController>();
		// ExitPivot is a top-level object, apart from the ship, and the exit animator lives on its
		// child.
		GameObject outPivot = Make("ExitPivot");
		GameObject outAnim = Make("ExitAnimation", outPivot.transform);
		anim.mAnimator = outAnim.AddComponent<Animator>();
		// Animator sends this event to the ExitAnimation object 1.5 s after ExitPlanet is played,
		// with the time divided by the animator's speed. ExitAnimScript on that object receives
		// fadeAndGoToNext.
		anim.mAnimator.AddEvent("ExitPlanet", 1.5f, "fadeAndGoToNext");
		outAnim.AddComponent<ExitAnimScript>();
		anim.mOutAnimTransform = outAnim.transform;
		ship.m_RotaterTransform = rotater.transform;
		ship.m_AssociatedCameraTransform = cam.transform;
		ship.m_ShipCollider = Make("ShipCollider", shipObject.transform);
		// The ship collider is on layer 9, while planets are on layer 8.
		ship.m_ShipCollider.layer = 9;
		Sphere(ship.m_ShipCollider, 0.8f, false);
		ship.m_Display = Make("ShipDisplay", shipObject.transform).transform;
		GameObject light = Make("ShipLight", ship.m_Display);
		light.AddComponent<Light>().intensity = 2;
		// The light and its PlayerLight share one object under the display.
		ship.m_PlayerLights = new[] { light.AddComponent<PlayerLight>() };
		ship.m_LeavesParticlesPos = Make("Leaves", shipObject.transform).transform;
		// The leaf particles sit on the same object whose transform is m_LeavesParticlesPos.
		ship.m_LeavesParticles = new[] { ship.m_LeavesParticlesPos.gameObject.AddComponent<ParticleSystem>() };
		ship.m_TrailPrefab = trailPrefab;
		ship.m_InstantiateOnDeath = deathPrefab;
		// The camera beacon target is a child of the rotater, 16 up and 12 back. It turns with the
		// rotater, not with the ship's own transform.
		ship.m_CamLerpBeacon = Make("CameraBeaconTarget", rotater.transform, new Vector3(0, PlanetRadius + 8, -12)).transform;
		ship.m_RotateSpeed = 3;
		ship.m_BarellSpeed = 60;
		// The curve class in use joins keys with straight lines. At 0.25 the barrel speed factor
		// is 0.75 and the forward speed ratio is 0.625.
		ship.m_BarellSpeedOverTime = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		ship.m_BarellingForwardSpeedRatio = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(1, 1));
		GameObject landing = Make("LandingAnimation", shipObject.transform);
		ship.m_AnimatorTp = landing.AddComponent<Animator>();
		// Landing events fire 1 s and 2 s after EnterPlanet plays: ShowPlayer, then EndAnim. Both
		// go to the LandingAnimation object that carries PlayerAppear, and AddEvent keeps them
		// sorted by time.
		ship.m_AnimatorTp.AddEvent("EnterPlanet", 1, "ShowPlayer");
		ship.m_AnimatorTp.AddEvent("EnterPlanet", 2, "EndAnim");
		landing.AddComponent<PlayerAppear>();

		// Planets: two ordinary ones, then the hub.
		Planete first = BuildPlanet("Planet1", "Verdant Rock", new[] { 30f, 65f, 100f }, 215);
		Planete second = BuildPlanet("Planet2", "Dusty Moon", new[] { 30f, 65f, 100f }, 215);
		// The hub gets no rings, and its beacon sits at angle 0.
		Planete hub = BuildPlanet("Hub", "The Sanctuary", new float[0], 0);
		// This flag is set only on the hub's own beacon.
		hub.m_Beam.m_NeverUpdateAnythingDONTDOSHIT = true;
		// The hub gets two more beacons, tilted 10° about x and ±60° about z.
		hub.m_FinalPlanetBeacons = new[] { BuildBeacon(hub.transform, "HubBeacon1", Quaternion.Euler(10, 0, 60)), BuildBeacon(hub.transform, "HubBeacon2", Quaternion.Euler(10, 0, -60)) };
		// Planets go into m_Planetes in this order: first, second, hub.
		main.m_Planetes = new[] { first, second, hub };

		// Hazards and decorations on the first planet.
		GameObject meteor = Make("Meteor", null, new Vector3(-22, 8, 0));
		meteor.AddComponent<Rigidbody>();
		Sphere(meteor, 0.5f, false);
		meteor.AddComponent<Meteor>().m_Target = first.transform;
		// The killzone is a child of the first planet. Its position is (0, 9, 0) turned by the
		// given rotation, but the object itself is left unrotated; it is a trigger of radius 3.
		Sphere(Make("Killzone", first.transform, Quaternion.Euler(10, 0, -60) * new Vector3(0, PlanetRadius + 1, 0)), 3, true).gameObject.AddComponent<Killzone>();
		// The mob has its own rotater, turned 150° about z. The mob starts 9.5 units from that
		// origin, with the ship as its target.
		GameObject mobRotater = Make("MobRotater", null, Vector3.zero, Quaternion.Euler(0, 0, 150));
		SeekingMob mob = Make("SeekingMob", mobRotater.transform, new Vector3(0, PlanetRadius + 1.5f, 0)).AddComponent<SeekingMob>();
		mob.m_RotaterTransform = mobRotater.transform;
		mob.m_Target = shipObject.transform;
		mob.m_Speed = 5;

		// UI.
		PlanetName planetName = UI<Text>("PlanetName").gameObject.AddComponent<PlanetName>();
		planetName.m_ImageContaine = UI<Image>("PlanetNameBox");
		planetName.m_ImageContaine.color = new Color(0, 0, 0, 0.6f);
		ScoreManager score = Make("ScoreManager").AddComponent<ScoreManager>();
		score.mBarreImage = UI<Image>("ScoreBar");
		// The bar's image and its rect belong to the same ScoreBar object.
		score.mScoreBarre = score.mBarreImage.rectTransform;
		score.mCompleteRatio = 0.16f;
		score.mCompleteBarreColor = new Color32(255, 200, 0, 255);
		score.mIncompleteBarreColor = new Color32(255, 255, 255, 255);
		// Six flower icons, FlowerIcon1 to FlowerIcon6, go to m_Flower_01 to m_Flower_06 in that
		// order.
		ImageFadeIn[] icons = Enumerable.Range(1, 6).Select(i => UI<Image>("FlowerIcon" + i).gameObject.AddComponent<ImageFadeIn>()).ToArray();
		score.m_Flower_01 = icons[0]; score.m_Flower_02 = icons[1]; score.m_Flower_03 = icons[2];
		score.m_Flower_04 = icons[3]; score.m_Flower_05 = icons[4]; score.m_Flower_06 = icons[5];
		score.m_CristalRecompensePrefab = crystalPrefab;
		FadeInOut fade = Make("Fade").AddComponent<FadeInOut>();
		fade.mBlackPlane = UI<Image>("BlackPlane");
		// In this scene the fade out waits 1 second.
		fade.mFadeOutAfterDelay = 1;
		MouseController mouse = Make("MouseController").AddComponent<MouseController>();
		// Pointer and Cursor are children of the mouse canvas. The pointer blinks at speed 2, with
		// its minimum alpha left at the default.
		mouse.mMouseUI = UI<Canvas>("MouseCanvas");
		mouse.pointer = UI<Image>("Pointer", mouse.mMouseUI.transform);
		BlinkUIText pointerBlink = mouse.pointer.gameObject.AddComponent<BlinkUIText>();
		pointerBlink.m_MaxA = 1;
		pointerBlink.m_Speed = 2;
		mouse.cursor = UI<Image>("Cursor", mouse.mMouseUI.transform);
		// The crystal container is a child of the camera.
		Make("CrystalContainer", cam.transform).AddComponent<CrystalContainer>();
		EndTitleManager end = Make("EndTitleManager").AddComponent<EndTitleManager>();
		end.mUIObject = Label("EndTitle", "THE END").transform;

		// Sounds.
		SoundManager sounds = Make("SoundManager").AddComponent<SoundManager>();
		// The five one-shot sounds are prefabs made by Sound, while the ambiences are plain
		// AudioSources in the scene.
		sounds.m_GrabRingSound = Sound("GrabRingSound");
		sounds.m_BeaconAppearSount = Sound("BeaconAppearSound");
		sounds.m_ShipDecolage = Sound("ShipTakeOffSound");
		sounds.m_ShipAppear = Sound("ShipAppearSound");
		sounds.m_AnneauPlayerSpawn = Sound("SpawnRingSound");
		sounds.m_AmbianceDesert = Make("AmbienceDesert").AddComponent<AudioSource>();
		sounds.m_AmbianceFleuri = new[] { Make("AmbienceFlowers1").AddComponent<AudioSource>(), Make("AmbienceFlowers2").AddComponent<AudioSource>() };
		sounds.mVolFactor1 = 1;
		// The two flower volume factors match the two flower ambiences, in the same order.
		sounds.mVolFactor2 = new[] { 1f, 0.8f };
	}

	// A planet at the origin (MainApplication lays them out); the ship's path from its spawn
	// rotation runs along the rotation about x, so rings and beacon sit at angles on it.
	static Planete BuildPlanet(string name, string planetName, float[] ringAngles, float beaconAngle)
	{
		GameObject g = Make(name);
		g.layer = 8;
		Mesh mesh = SphereMesh(PlanetRadius);
		// Filter and collider start with the same Mesh object. Reading MeshFilter.mesh later gives
		// the filter a copy, and the collider keeps the original.
		g.AddComponent<MeshFilter>().sharedMesh = mesh;
		g.AddComponent<MeshCollider>().sharedMesh = mesh;
		g.AddComponent<MeshRenderer>();
		g.AddComponent<RemoveAllGrass>();
		Planete planet = g.AddComponent<Planete>();
		planet.m_PlanetName = planetName;
		// Speed, camera distance and pop frequency are the same for every planet built here.
		planet.m_PlayerSpeed = 20;
		planet.m_CamDist = 15;
		planet.m_FrequencePopMesh = 5;
		GameObject grass = Make("Grass", g.transform);
		// The grass shell has its own mesh, 0.1 larger in radius than the ground.
		grass.AddComponent<MeshFilter>().sharedMesh = SphereMesh(PlanetRadius + 0.1f);
		grass.AddComponent<MeshRenderer>();
		planet.m_MeshGrass = grass;
		// SpawnRotation starts at the planet's origin with no rotation.
		planet.m_SpawnRotation = Make("SpawnRotation", g.transform).transform;
		planet.m_Beam = BuildBeacon(g.transform, "Beacon", Quaternion.Euler(beaconAngle, 0, 0));
		// m_BeamRot is the pivot that BuildBeacon makes, so turning it swings the beacon round the
		// planet.
		planet.m_BeamRot = planet.m_Beam.transform.parent;
		planet.m_RingManager = Make("Rings", g.transform).AddComponent<RingManager>();
		// Rings are named Ring1, Ring2 and so on by index. An empty angle list, as for the hub,
		// gives an empty ring array.
		planet.m_RingManager.m_Rings = ringAngles.Select((a, i) => BuildRing(planet.m_RingManager.transform, "Ring" + (i + 1), Quaternion.Euler(a, 0, 0))).ToArray();
		planet.m_WaterGameObject = Make("Water", g.transform);
		planet.m_WaterGameObject.AddComponent<MeshRenderer>();
		// Each gradient has two keys, placed at 0 and 1. At 0.5 the water colour is (0.25, 0.4,
		// 0.6).
		planet.m_WaterColor = new Gradient(new Color(0.4f, 0.4f, 0.3f), new Color(0.1f, 0.4f, 0.9f));
		planet.m_WaterFresnelColor = new Gradient(new Color(0.5f, 0.5f, 0.5f), new Color(0.6f, 0.9f, 1f));
		planet.m_Atmosphere = Make("Atmosphere", g.transform).AddComponent<Atmosphere>();
		// The atmosphere plane is a child of the atmosphere object.
		planet.m_Atmosphere.m_AtmospherePlane = Make("AtmospherePlane", planet.m_Atmosphere.transform).transform;
		planet.m_Atmosphere.m_AtmospherePlane.gameObject.AddComponent<MeshRenderer>();
		planet.m_PopParent = Make("Flowers", g.transform).transform;
		return planet;
	}

	static Beacon BuildBeacon(Transform planet, string name, Quaternion rotation)
	{
		// The pivot sits at the planet's centre with the given rotation. The beacon is 9 units out
		// along the pivot's up, so the rotation chooses its place on the surface.
		GameObject pivot = Make(name + "Rotation", planet, Vector3.zero, rotation);
		GameObject g = Make(name, pivot.transform, new Vector3(0, PlanetRadius + 1, 0));
		// The beacon's collider is a trigger sphere of radius 2.
		Sphere(g, 2, true);
		Beacon beacon = g.AddComponent<Beacon>();
		beacon.m_BeaconActivatedDisplay = Make("Display", g.transform);
		beacon.m_BeaconActivatedDisplay.AddComponent<Animator>();
		beacon.m_BeaconActivatedDisplay.AddComponent<BeaconANimOnEnable>();
		beacon.m_Rune = Make("Rune", g.transform);
		beacon.m_Rune.AddComponent<MeshRenderer>();
		beacon.m_Rune.AddComponent<RotateOverTime>().mRotationPerSec = 45;
		beacon.m_Crystal = Make("Crystal", g.transform);
		// The beacon's crystal starts inactive.
		beacon.m_Crystal.SetActive(false);
		// A glow 2 units above the beacon carries a SpriteRenderer and a SpriteLookAtCam.
		Make("Glow", g.transform, new Vector3(0, 2, 0)).AddComponent<SpriteRenderer>().gameObject.AddComponent<SpriteLookAtCam>();
		return beacon;
	}

	static Ring BuildRing(Transform parent, string name, Quaternion rotation)
	{
		// Rings have no pivot. The rotation is applied to (0, 9, 0) to place the ring and is also
		// used as its own rotation, which gives the same place and facing a pivoted beacon would
		// have.
		GameObject g = Make(name, parent, rotation * new Vector3(0, PlanetRadius + 1, 0), rotation);
		Sphere(g, 1.5f, true);
		g.AddComponent<lookat>();
		// RingShape is an empty child.
		Make("RingShape", g.transform);
		return g.AddComponent<Ring>();
	}
}
