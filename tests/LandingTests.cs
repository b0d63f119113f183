/*
 * Follows MAIN for about 3.2 seconds. The planets are laid out and the name box shows, then the
 * landing animation enables the ship display and its collider in stages, and the name text fades
 * before the box hides.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LandingTests
{
	[Fact]
	public void MainLaysOutPlanetsShowsTheNamePlaysTheLandingAndFadesTheName()
	{
		Play.Start("MAIN", 0.5f);
		Planete[] planets = MainApplication.INSTANCE.m_Planetes;
		// Planet 2 sits 50 units along planet 1's beam-rotation up axis.
		Assert.Equal(planets[0].transform.position + planets[0].m_BeamRot.up * 50, planets[1].transform.position);
		Assert.Equal("Verdant Rock", Play.Get<Text>("PlanetName").text);
		Assert.True(Engine.Find("PlanetNameBox").activeSelf);
		Ship ship = Ship.INSTANCE;
		Assert.True(ship.m_IsPlayingPlanetLandingAnimation);
		Assert.False(ship.m_Display.gameObject.activeSelf);
		Assert.False(ship.m_ShipCollider.activeSelf);

		// At 1.1 s the display shows, but the collider stays off.
		Engine.Run(0.6f);
		Assert.True(ship.m_Display.gameObject.activeSelf);
		Assert.False(ship.m_ShipCollider.activeSelf);

		// At 2.1 s landing has ended, the collider is on and the teleport animator object is
		// hidden.
		Engine.Run(1);
		Assert.False(ship.m_IsPlayingPlanetLandingAnimation);
		Assert.True(ship.m_ShipCollider.activeSelf);
		Assert.False(ship.m_AnimatorTp.gameObject.activeSelf);
		Engine.Run(0.5f);
		// At 2.6 s the name alpha is mid-fade, and by 3.2 s the box is hidden.
		Assert.InRange(Play.Get<Text>("PlanetName").color.a, 0.3f, 0.7f);
		Engine.Run(0.6f);
		Assert.False(Engine.Find("PlanetNameBox").activeSelf);
	}
}
