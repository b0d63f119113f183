/*
 * Plays the MAIN scene through Play and Engine and checks the loop across planets. Painting a
 * planet to its ratio awards a crystal. Rings light one after another and arm the beacon, and
 * flying into the armed beacon lands the ship on the next planet. From the hub, reached after the
 * second planet, planets can be revisited. Each test starts MAIN afresh and either advances a
 * fixed time or polls until a condition holds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Completion, rings, leaving and the hub, flying the first planet's path as the scene lays it out.
public class JourneyTests
{
	[Fact]
	public void ReachingTheRatioGivesACrystalThatFliesToTheContainer()
	{
		// By 2.1 s LandingTests sees the landing end and the collider enabled, so the ship is
		// already painting.
		Play.Start("MAIN", 2.1f);
		Assert.True(Play.Until(() => Play.Planet.m_IsComplete, 8));
		Assert.Equal(1, ScoreManager.getInstance().GetScore());
		// The crystal is first parented to the camera's m_CrystalPos, then reparented to the
		// container within 2 s.
		Engine.Run(0.1f);
		GameObject crystal = Engine.Find("Crystal(Clone)");
		Assert.Same(Camera.main.GetComponent<CameraBehaviour>().m_CrystalPos, crystal.transform.parent);
		Engine.Run(2);
		Assert.Same(CrystalContainer.INSTANCE.transform, crystal.transform.parent);
		// Within a further second the crystal covers more than half its remaining distance to the
		// container's current slot.
		float before = Vector3.Distance(crystal.transform.localPosition, CrystalContainer.INSTANCE.GetCurCrystalLocalPos());
		Engine.Run(1);
		Assert.True(Vector3.Distance(crystal.transform.localPosition, CrystalContainer.INSTANCE.GetCurCrystalLocalPos()) < before * 0.5f);
		// A second max-score notification must not spawn another crystal.
		ScoreManager.getInstance().NotifyMaxScoreReached();
		Engine.Run(0.1f);
		Assert.Equal(1, Play.Count("Crystal(Clone)"));
		// After the move to Planet2 the crystal stays near the camera and within 1 unit of its
		// local origin.
		Assert.True(Play.Until(() => Play.Planet.name == "Planet2", 16));
		Assert.True(Vector3.Distance(crystal.transform.position, Camera.main.transform.position) < 10);
		Assert.True(crystal.transform.localPosition.magnitude < 1);
	}

	[Fact]
	public void RingsShowOneAtATimeAndTheLastActivatesTheBeacon()
	{
		Play.Start("MAIN", 2.1f);
		Ring[] rings = Play.Planet.m_RingManager.m_Rings;
		// Only the first ring is active at the start.
		Assert.Equal(new[] { true, false, false }, rings.Select(r => r.gameObject.activeSelf));
		Assert.True(Play.Until(() => Play.Count("GrabRingSound(Clone)") > 0, 3));
		// Once a ring is grabbed, the next ring shows within a second and the others stay hidden.
		Assert.True(Play.Until(() => rings[1].gameObject.activeSelf, 1));
		Assert.False(rings[0].gameObject.activeSelf);
		Assert.False(rings[2].gameObject.activeSelf);
		Beacon beacon = Play.Planet.m_Beam;
		Assert.False(beacon.m_BeaconActivatedDisplay.activeSelf);
		// The activated display stays off until the beacon activates, which happens once every
		// ring is collected.
		Assert.True(Play.Until(() => beacon.m_Activated, 5));
		Assert.True(Play.Planet.m_RingManager.AllRingsCollected());
		Assert.True(beacon.m_BeaconActivatedDisplay.activeSelf);
		Assert.Equal("baconIN", beacon.m_BeaconActivatedDisplay.GetComponent<Animator>().state);
		Assert.Equal(1, Play.Count("BeaconAppearSound(Clone)"));
		// On activation the rune's first material gets float 10 and colour (0,1,1).
		Material rune = beacon.m_Rune.GetComponent<MeshRenderer>().materials[0];
		Assert.Equal(10, rune.GetFloat("_node_616"));
		Assert.Equal(new Color(0, 1, 1), rune.GetColor("_node_6313"));
	}

	[Fact]
	public void TheBeaconIsNotTakenBeforeAllRings()
	{
		Play.Start("MAIN", 2.5f);
		// Teleporting onto the beacon's rotation before the rings are done leaves it untaken and
		// the ship animator idle.
		Ship.INSTANCE.TpToRot(Play.Planet.m_BeamRot.localRotation);
		Engine.Run(1);
		Assert.False(Play.Planet.m_Beam.m_AlreadyTaken);
		Assert.Equal("Idle", Ship.INSTANCE.GetComponent<ShipAnimController>().mAnimator.state);
	}

	[Fact]
	public void EnteringTheActiveBeaconLeavesForTheNextPlanet()
	{
		Play.Start("MAIN", 2.1f);
		// A planet may have no grass mesh.
		Play.Get<Planete>("Planet2").m_MeshGrass = null;
		// Taking the beacon switches the camera out of in-game mode into a lerp and plays
		// ExitPlanet, with the ship reparented under the out-animation transform.
		Assert.True(Play.Until(() => Play.Planet.m_Beam.m_AlreadyTaken, 12));
		CameraBehaviour camera = Camera.main.GetComponent<CameraBehaviour>();
		Assert.False(camera.m_IsInGame);
		Assert.True(camera.m_IsLerping);
		ShipAnimController anim = Ship.INSTANCE.GetComponent<ShipAnimController>();
		Assert.Equal("ExitPlanet", anim.mAnimator.state);
		Assert.Same(anim.mOutAnimTransform, Ship.INSTANCE.transform.parent);
		Vector3 cameraBefore = camera.transform.position;
		// After 2.2 s the camera is closer to m_CamLerpBeacon and the screen fade has begun.
		Engine.Run(2.2f);
		Assert.True(Vector3.Distance(camera.transform.position, Ship.INSTANCE.m_CamLerpBeacon.position) < Vector3.Distance(cameraBefore, Ship.INSTANCE.m_CamLerpBeacon.position));
		Assert.True(FadeInOut.INSTANCE.mIsFading);
		// Arrival on Planet2 resets the score to 0, returns the ship under its rotater 7.9 to 10
		// units from the planet centre, and restarts the landing animation.
		Assert.True(Play.Until(() => Play.Planet.name == "Planet2", 1.5f));
		Assert.Equal("Dusty Moon", Play.Get<Text>("PlanetName").text);
		Assert.Equal(0, ScoreManager.getInstance().GetScore());
		Assert.Same(Ship.INSTANCE.m_RotaterTransform, Ship.INSTANCE.transform.parent);
		Assert.InRange(Play.ShipOffset.magnitude, 7.9f, 10);
		Assert.True(camera.m_IsInGame);
		Assert.True(Ship.INSTANCE.m_IsPlayingPlanetLandingAnimation);
	}

	[Fact]
	public void TheHubLeadsToEachPlanetAndBack()
	{
		Play.Start("MAIN", 2);
		Assert.True(Play.Until(() => Play.Planet.name == "Planet2", 20));
		// Climbing the whole way leaves the second planet unpainted.
		Input.SetAxis("p0TL", 1);
		// The hub is reached within 30 s while the axis is held. The axis is then reset to 0
		// before the hub checks.
		Assert.True(Play.Until(() => Play.Planet.name == "Hub", 30));
		Input.SetAxis("p0TL", 0);
		Planete hub = Play.Planet;
		Assert.True(MainApplication.INSTANCE.m_LastPlanetReached);
		Beacon[] beacons = hub.m_FinalPlanetBeacons;
		// The first hub beacon shows its crystal and is flagged closed. The second shows no
		// crystal but is activated with its display on.
		Assert.True(beacons[0].m_Crystal.activeSelf);
		Assert.True(beacons[0].m_CloseThisShitFOREVER);
		Assert.False(beacons[1].m_Crystal.activeSelf);
		Assert.True(beacons[1].m_Activated);
		Assert.True(beacons[1].m_BeaconActivatedDisplay.activeSelf);

		Engine.Run(2.1f);
		// Holding the mouse at the right edge, vertically centred, leads to Planet2 within 10 s.
		// The mouse is then recentred, and the hub's m_TargetPlanet must be that planet.
		Input.mousePosition = new Vector3(Screen.width, Screen.height / 2f, 0);
		Assert.True(Play.Until(() => Play.Planet.name == "Planet2", 10));
		Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Assert.Same(Play.Planet, hub.m_TargetPlanet);
		// The revisited planet's beacon display is still off at 4.5 s and on by 5.1 s.
		Engine.Run(4.5f);
		Assert.False(Play.Planet.m_Beam.m_BeaconActivatedDisplay.activeSelf);
		Engine.Run(0.6f);
		Assert.True(Play.Planet.m_Beam.m_BeaconActivatedDisplay.activeSelf);
		Assert.True(Play.Until(() => Play.Planet.name == "Hub", 15));
		// After returning to the hub, the first beacon still shows its crystal.
		Assert.True(beacons[0].m_Crystal.activeSelf);
	}
}
