/*
 * Checks vertex-colour painting and how the score drives the planet. Nearest finds the mesh vertex
 * closest to a world point, and the tests read the red and green channels of the planet and grass
 * meshes. The score is checked against the bar, icons, flowers, water, atmosphere and ambience
 * volumes, along with its clamping and the rule that red paint skips green vertices.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PaintingTests
{
	static Color[] Colors(GameObject g) => g.GetComponent<MeshFilter>().mesh.colors;

	/// <summary>
	/// This is a linear scan over every vertex transformed to world space, and ties go to the
	/// lowest index because OrderBy is stable.
	/// </summary>
	static int Nearest(GameObject planet, Vector3 point)
	{
		Vector3[] vertices = planet.GetComponent<MeshFilter>().mesh.vertices;
		return Enumerable.Range(0, vertices.Length).OrderBy(i => Vector3.Distance(planet.transform.TransformPoint(vertices[i]), point)).First();
	}

	[Fact]
	public void TheGroundUnderTheShipTurnsRedOnPlanetAndGrass()
	{
		Play.Start("MAIN", 3);
		GameObject planet = Play.Planet.gameObject;
		int under = Nearest(planet, Ship.INSTANCE.transform.position);
		Assert.Equal(1, Colors(planet)[under].r);
		// The grass mesh colours must match the planet's exactly.
		Assert.Equal(Colors(planet), Colors(Play.Planet.m_MeshGrass));
		// The vertex nearest the ship's position mirrored through the world origin stays
		// unpainted.
		Assert.Equal(0, Colors(planet)[Nearest(planet, -Ship.INSTANCE.transform.position)].r);
	}

	[Fact]
	public void BarIconsFlowersWaterAtmosphereAndAmbienceFollowTheScore()
	{
		Play.Start("MAIN", 3);
		ScoreManager score = ScoreManager.getInstance();
		float fill = score.GetScore();
		// After 3 s of painting, the score is between 0.4 and 0.49.
		Assert.InRange(fill, 0.4f, 0.49f);
		Engine.Run(0.1f);
		Image bar = Play.Get<Image>("ScoreBar");
		// The bar lags the score, so after 0.1 s its fill lies between 0.1 and the score.
		Assert.InRange(bar.fillAmount, 0.1f, fill);
		Assert.True(Play.Get<Image>("FlowerIcon1").color.a > 0);
		Assert.Equal(0, Play.Get<Image>("FlowerIcon3").color.a);
		Assert.True(Play.Planet.m_PopParent.childCount > 0);
		Assert.All(Enumerable.Range(0, Play.Planet.m_PopParent.childCount), i => Assert.NotNull(Play.Planet.m_PopParent.GetChild(i).GetComponent<FlowerItem>()));
		// The score is re-read because painting continued during the 0.1 s run.
		fill = score.GetScore();
		Material water = Play.Planet.m_WaterGameObject.GetComponent<MeshRenderer>().materials[0];
		// Water colours are sampled at 1.25 × score. For example, a score of 0.4 samples at 0.5.
		Assert.Equal(Play.Planet.m_WaterColor.Evaluate(fill * 1.25f), water.GetColor("_col"));
		Assert.Equal(Play.Planet.m_WaterFresnelColor.Evaluate(fill * 1.25f), water.GetColor("_fresnel_col"));
		Assert.Equal(fill * 1.25f, Play.Planet.m_Atmosphere.m_AtmospherePlane.GetComponent<MeshRenderer>().materials[0].GetFloat("_alpha"), 4);
		SoundManager sounds = SoundManager.INSTANCE;
		// Desert ambience follows 1 − fill and the second flowered ambience 0.8 × fill. A fill of
		// 0.4 gives volumes of 0.6 and 0.32.
		Assert.Equal(1 - bar.fillAmount, sounds.m_AmbianceDesert.volume, 2);
		Assert.Equal(bar.fillAmount * 0.8f, sounds.m_AmbianceFleuri[1].volume, 2);
	}

	[Fact]
	public void TheScoreIsClampedAndIconsAppearAtTheirThresholds()
	{
		Play.Start("MAIN", 2.1f);
		ScoreManager score = ScoreManager.getInstance();
		score.updateFillScore(100, 6);
		Assert.Equal(0.375f, score.GetScore(), 4);
		Assert.False(score.IsComplete());
		// Values past either end are clamped: 500 gives 1 and completion, and −5 gives 0.
		score.updateFillScore(100, 500);
		Assert.Equal(1, score.GetScore());
		Assert.True(score.IsComplete());
		score.updateFillScore(100, -5);
		Assert.Equal(0, score.GetScore());
		// Icons that reached their thresholds stay fully shown after the score drops. ResetScore
		// hides them at once.
		Engine.Run(1);
		Assert.All(Enumerable.Range(1, 6), i => Assert.Equal(1, Play.Get<Image>("FlowerIcon" + i).color.a));
		score.ResetScore();
		Assert.Equal(0, Play.Get<Image>("FlowerIcon6").color.a);
	}

	[Fact]
	public void RedPaintDoesNotCoverGreen()
	{
		Play.Start("MAIN", 0.5f);
		GetVertexCast paint = Ship.INSTANCE.GetComponent<GetVertexCast>();
		GameObject planet = Play.Planet.gameObject;
		Vector3 beacon = Play.Planet.m_Beam.transform.position;
		// The vertex nearest the beacon starts green.
		int green = Nearest(planet, beacon);
		Assert.Equal(1, Colors(planet)[green].g);
		// Painting red there leaves red 0 and green 1, and the CALC_SCORE call returns 0.
		paint.PaintAtPoint(true, beacon, planet.GetComponent<MeshCollider>());
		Assert.Equal(0, Colors(planet)[green].r);
		Assert.Equal(1, Colors(planet)[green].g);
		Assert.Equal(0, paint.PaintAtPoint(true, beacon, planet.GetComponent<MeshCollider>(), ColorType.CALC_SCORE));
	}
}
