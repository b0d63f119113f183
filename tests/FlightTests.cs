/*
 * Flies the player ship through the Input and Play helpers once the landing animation is over, and
 * checks the orbit, steering, climbing, rolls, speed-up and slowing on painted ground. StartFlying
 * starts the main scene 2.1 seconds in and asserts that the landing animation has finished, so
 * each flight test begins with the ship under control.
 */
using UnityEngine;
using Xunit;

public class FlightTests
{
	static Ship StartFlying()
	{
		Play.Start("MAIN", 2.1f);
		Assert.False(Ship.INSTANCE.m_IsPlayingPlanetLandingAnimation);
		return Ship.INSTANCE;
	}

	[Fact]
	public void TheShipGoesAroundThePlanetAtItsHeight()
	{
		StartFlying();
		Vector3 before = Play.ShipOffset;
		Engine.Run(2);
		// 36 to 44 degrees over two seconds is an orbit of roughly 20 degrees a second, and a
		// Height near 1 shows that the ship keeps its altitude.
		Assert.InRange(Play.Angle(before, Play.ShipOffset), 36, 44);
		Assert.InRange(Play.Height, 0.9f, 1.1f);
		Assert.True(Play.ShipOffset.z > 4);
	}

	[Fact]
	public void TheMouseDirectionSteers()
	{
		Ship ship = StartFlying();
		Input.mousePosition = new Vector3(Screen.width, Screen.height / 2f, 0);
		Engine.Run(1.5f);
		Assert.InRange(ship.transform.localRotation.eulerAngles.y, 85, 91);
		Assert.True(Play.ShipOffset.x > 2);
	}

	[Fact]
	public void WithAPadTheSticksSteerAndSmallDeflectionsAreIgnored()
	{
		Ship ship = StartFlying();
		Input.SetJoystickNames("pad");
		Input.mousePosition = new Vector3(Screen.width, Screen.height / 2f, 0);
		// A deflection of 0.15 is expected to be ignored, so the yaw must stay at 0 even though
		// the mouse is also at the right edge.
		Input.SetAxis("p0H", 0.15f);
		Engine.Run(1);
		Assert.Equal(0, ship.transform.localRotation.eulerAngles.y, 1);
		Input.SetAxis("p0H", -1);
		Engine.Run(1.5f);
		Assert.InRange(ship.transform.localRotation.eulerAngles.y, 269, 275);
		Assert.True(Play.ShipOffset.x < -1);
	}

	[Fact]
	public void TriggersAndTheMiddleButtonClimbAndStopPainting()
	{
		Ship ship = StartFlying();
		Input.SetAxis("p0TR", 1);
		Engine.Run(1);
		Assert.InRange(Play.Height, 1.9f, 2.01f);
		// While the ship climbs, the vertex-casting component is off, so it paints nothing; the
		// component comes back once the trigger is released.
		Assert.False(ship.GetComponent<GetVertexCast>().enabled);
		Input.SetAxis("p0TR", 0);
		Engine.Run(1.5f);
		Assert.InRange(Play.Height, 0.9f, 1.1f);
		Assert.True(ship.GetComponent<GetVertexCast>().enabled);
		Play.Hold("mouse2", 1);
		Assert.InRange(Play.Height, 1.9f, 2.01f);
	}

	[Fact]
	public void MouseButtonsRollTheShipSideways()
	{
		Ship ship = StartFlying();
		Play.Hold("mouse0", 0.5f);
		Assert.True(ship.m_IsBarelling);
		Assert.Equal(1, ship.m_BarellWay);
		Assert.InRange(ship.m_Display.localRotation.eulerAngles.z, 160, 190);
		Engine.Run(0.6f);
		Assert.False(ship.m_IsBarelling);
		Assert.True(Play.ShipOffset.x < -1);
		Play.Hold("p0BR", 0.1f);
		Assert.Equal(-1, ship.m_BarellWay);
	}

	[Fact]
	public void ARollIgnoresPressesInItsFirstHalfAndBuffersTheSecondHalf()
	{
		Ship ship = StartFlying();
		Play.Hold("mouse0", 0.2f);
		Play.Hold("mouse1", 0.1f);
		// The second press falls in the first half of the roll, so nothing is buffered. After 0.3
		// more seconds the same press is buffered as -1, and it starts the next roll the other
		// way.
		Assert.Equal(0, ship.m_NextBarellIsBuffered);
		Engine.Run(0.3f);
		Play.Hold("mouse1", 0.1f);
		Assert.Equal(-1, ship.m_NextBarellIsBuffered);
		Assert.True(Play.Until(() => ship.m_BarellWay == -1, 0.5f));
		Assert.True(ship.m_IsBarelling);
		Assert.Equal(0, ship.m_NextBarellIsBuffered);
	}

	[Fact]
	public void SpaceSpeedsUp()
	{
		Ship ship = StartFlying();
		Vector3 before = Play.ShipOffset;
		Input.Press("Space", true);
		Engine.Run(2);
		Assert.True(ship.m_CurSpeedUp > 1.8f);
		Assert.True(Play.Angle(before, Play.ShipOffset) > 55);
		Input.Press("Space", false);
		Engine.Run(2);
		Assert.True(ship.m_CurSpeedUp < 1.1f);
	}

	[Fact]
	public void GreenGroundSlowsTheShip()
	{
		Play.Start("MAIN", 4);
		Vector3 before = Play.ShipOffset;
		Engine.Run(0.5f);
		float fresh = Play.Angle(before, Play.ShipOffset);
		// The beacon stands in a green patch painted at landing.
		Assert.True(Play.Until(() => Play.Angle(Play.ShipOffset, Play.Planet.m_Beam.transform.position - Play.Planet.transform.position) < 40, 8));
		Engine.Run(1);
		before = Play.ShipOffset;
		Engine.Run(0.5f);
		Assert.True(Play.Angle(before, Play.ShipOffset) < fresh * 0.7f);
	}
}
