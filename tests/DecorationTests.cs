/*
 * Tests the decorative behaviours by starting a scene with Play.Start, advancing simulated time
 * with Engine.Run or single Engine.Step calls, and then reading transforms, text alpha, light
 * intensity and object counts. Toward gives the angle, through Play.Angle, between a transform's
 * forward and the direction from it to a world point, so a value under 1 means the transform faces
 * that point to within a degree.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DecorationTests
{
	static float Toward(Transform t, Vector3 point) => Play.Angle(t.forward, point - t.position);

	[Fact]
	public void RotatorsSpinAndBillboardsFaceTheCamera()
	{
		Play.Start("MAIN", 3);
		Transform rune = Play.Planet.m_Beam.m_Rune.transform;
		float yaw = rune.localRotation.eulerAngles.y;
		Engine.Run(1);
		// A 45-degree gain over Engine.Run(1) means the rune turns 45 degrees per second. The %
		// 360 keeps the expected value in the 0 to 360 range that eulerAngles uses, so a start of
		// 330 expects 15, and precision 1 compares to one decimal place.
		Assert.Equal((yaw + 45) % 360, rune.localRotation.eulerAngles.y, 1);
		Vector3 camera = Camera.main.transform.position;
		Assert.True(Toward(Engine.Find("Glow").transform, camera) < 1);
		Assert.True(Toward(Play.Planet.m_Atmosphere.transform, camera) < 1);
		Assert.True(Play.Until(() => Engine.Find("Crystal(Clone)") != null, 6));
		Transform crystal = Engine.Find("Crystal(Clone)").transform;
		float spin = crystal.localRotation.eulerAngles.y;
		Engine.Run(0.5f);
		// The crystal gains the same 45 degrees in only half a second, so it spins at 90 degrees
		// per second.
		Assert.Equal((spin + 45) % 360, crystal.localRotation.eulerAngles.y, 1);
	}

	[Fact]
	public void ARingTurnsItsChildTowardTheShipWithinItsPlane()
	{
		Play.Start("MAIN", 2.3f);
		Ring ring = Play.Planet.m_RingManager.m_Rings[0];
		Transform child = ring.transform.GetChild(0);
		Vector3 toShip = Ship.INSTANCE.transform.position - ring.transform.position;
		// Subtracting the projection on the ring's up leaves the part of the ship direction that
		// lies in the ring's plane, and the child must point along it.
		Assert.True(Play.Angle(child.forward, toShip - Vector3.Project(toShip, ring.transform.up)) < 1);
		Assert.Equal(0, Vector3.Dot(child.forward, ring.transform.up), 3);
	}

	[Fact]
	public void TheSeekingMobTurnsOnlyInYawAndChasesTheShip()
	{
		Play.Start("MAIN", 2.1f);
		Transform mob = Engine.Find("SeekingMob").transform;
		float before = Vector3.Distance(mob.position, Ship.INSTANCE.transform.position);
		Engine.Run(3);
		Vector3 euler = mob.localRotation.eulerAngles;
		Assert.Equal(0, euler.x, 2);
		Assert.Equal(0, euler.z, 2);
		Assert.True(euler.y > 1);
		Assert.InRange(mob.position.magnitude, Scenes.PlanetRadius + 1.4f, Scenes.PlanetRadius + 1.6f);
		Assert.NotEqual(before, Vector3.Distance(mob.position, Ship.INSTANCE.transform.position));
	}

	[Fact]
	public void BlinkUITextBouncesBetweenItsBounds()
	{
		Play.Start("Title");
		Text text = Play.Get<Text>("PressAnyKey");
		float low = 1, high = 0;
		for (int i = 0; i < 240; i++)
		{
			Engine.Step();
			low = System.Math.Min(low, text.color.a);
			high = System.Math.Max(high, text.color.a);
		}
		Assert.Equal(0.2f, low, 3);
		Assert.Equal(1, high, 3);
	}

	[Fact]
	public void PlayerLightRisesAfterTheLandingAndStopsAtItsMaximum()
	{
		Play.Start("MAIN", 0.5f);
		Light light = Play.Get<Light>("ShipLight");
		Assert.Equal(0, light.intensity);
		Engine.Run(0.7f);
		Assert.InRange(light.intensity, 0.1f, 1.99f);
		for (int i = 0; i < 180; i++, Engine.Step()) Assert.True(light.intensity <= light.GetComponent<PlayerLight>().m_MaxIntensity);
		Assert.InRange(light.intensity, 1.99f, 2);
	}

	[Fact]
	public void SoundsAndEffectsAreDestroyedAfterTheirTime()
	{
		Play.Start("MAIN", 0.1f);
		Assert.Equal(1, Play.Count("SpawnRingSound(Clone)"));
		Engine.Run(1);
		Assert.Equal(0, Play.Count("SpawnRingSound(Clone)"));
	}
}
