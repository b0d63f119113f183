/*
 * Runs the main scene until each hazard plays out, waiting with Play.Until and a timeout. It then
 * checks the state the hazard leaves: the ship's respawn, the meteor's path, the green it paints
 * into the planet mesh's vertex colours, and the switch back to the title scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Death, the meteor and the end title.
public class HazardTests
{
	[Fact]
	public void TheKillzoneKillsFadesAndRespawnsOnTheSamePlanet()
	{
		Play.Start("MAIN", 2.1f);
		// With the mouse at the right edge the ship turns off its path, and the test expects it to
		// die within four seconds.
		Input.mousePosition = new Vector3(Screen.width, Screen.height / 2f, 0);
		Assert.True(Play.Until(() => Ship.INSTANCE.m_Dead, 4));
		Vector3 died = Ship.INSTANCE.transform.position;
		Assert.False(Ship.INSTANCE.gameObject.activeSelf);
		Engine.Run(0.1f);
		Assert.Equal(died, Engine.Find("DeathEffect(Clone)").transform.position);
		Assert.True(FadeInOut.INSTANCE.mIsFading);
		Assert.True(Play.Until(() => Ship.INSTANCE.gameObject.activeSelf, 1.5f));
		Assert.False(Ship.INSTANCE.m_Dead);
		Assert.Equal("Planet1", Play.Planet.name);
		Assert.True(Ship.INSTANCE.m_IsPlayingPlanetLandingAnimation);
		// Quaternion declares no tolerant equality, so this checks the spawn rotation against the
		// ship's rotation field by field.
		Assert.Equal(Play.Planet.m_SpawnRotation.rotation, Ship.INSTANCE.m_RotaterTransform.rotation);
		Assert.InRange(Play.ShipOffset.x, -0.01f, 0.01f);
		Engine.Run(2);
		Assert.Equal(0, Play.Count("DeathEffect(Clone)"));
	}

	[Fact]
	public void TheMeteorFliesToThePlanetPaintsGreenAndIsDestroyed()
	{
		Play.Start("MAIN", 0.5f);
		GameObject meteor = Engine.Find("Meteor");
		Vector3 target = meteor.GetComponent<Meteor>().m_Target.position, start = meteor.transform.position;
		Engine.Run(1);
		// One second of flight covers 3 units along the straight line toward the target.
		Assert.Equal(3, Vector3.Distance(start, meteor.transform.position), 1);
		Assert.Equal(0, Play.Angle(meteor.transform.position - start, target - start), 1);
		int usable = Ship.INSTANCE.GetComponent<GetVertexCast>().m_MaxUsableVerticesForThisWorld;
		Mesh mesh = Play.Planet.GetComponent<MeshFilter>().mesh;
		Color[] before = mesh.colors;
		float paintSize = meteor.GetComponent<Meteor>().mPaintSize;
		Assert.True(Play.Until(() => Engine.Find("Meteor") == null, 6));
		Vector3 landed = (start - target).normalized * Scenes.PlanetRadius;
		Color[] after = mesh.colors;
		Vector3[] vertices = mesh.vertices;
		// The meteor paints with its own size, not the ship's.
		Assert.All(Enumerable.Range(0, before.Length).Where(i => before[i].g == 0 && after[i].g > 0), i => Assert.True(Vector3.Distance(vertices[i], landed) < paintSize + 0.5f));
		int hit = Enumerable.Range(0, vertices.Length).OrderBy(i => Vector3.Distance(vertices[i], landed)).First();
		Assert.True(after[hit].g > 0.9f);
		Ship.INSTANCE.GetComponent<GetVertexCast>().RecalculateMaxVerticesUsable();
		// Recalculating after the meteor's paint must give fewer usable vertices than before it.
		Assert.True(Ship.INSTANCE.GetComponent<GetVertexCast>().m_MaxUsableVerticesForThisWorld < usable);
	}

	[Fact]
	public void EndGameShowsTheEndTitleAndReloadsTitle()
	{
		Play.Start("MAIN", 3);
		Assert.False(Engine.Find("EndTitle").activeSelf);
		Engine.Find("EndTitleManager").SendMessage("endGame");
		Assert.True(Play.Until(() => Engine.Find("EndTitle").activeSelf, 1.2f));
		Assert.Equal(1, Play.Get<Image>("BlackPlane").canvasRenderer.GetAlpha());
		Assert.True(Play.Until(() => Engine.SceneName == "Title", 5));
	}
}
