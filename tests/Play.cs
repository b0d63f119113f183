using System.Linq;
using UnityEngine;

// Drives the game as the example's start joins it: the scenes registered by example/, input and frames.
static class Play
{
	public static void Start(string scene, float seconds = 0)
	{
		Scenes.Register();
		Engine.Start(scene);
		Engine.Run(seconds);
	}

	public static void Hold(string button, float seconds)
	{
		Input.Press(button, true);
		Engine.Run(seconds);
		Input.Press(button, false);
	}

	// Plays until the condition holds, at most the given seconds; returns whether it held.
	public static bool Until(System.Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !condition(); i++) Engine.Step();
		return condition();
	}

	public static T Get<T>(string name) where T : class => Engine.Find(name).GetComponent<T>();
	public static int Count(string name) => Engine.Objects.Count(g => g.name == name);
	public static Planete Planet => MainApplication.INSTANCE.GetCurPlanete();
	public static Vector3 ShipOffset => Ship.INSTANCE.transform.position - Planet.transform.position;
	public static float Height => ShipOffset.magnitude - Scenes.PlanetRadius;

	public static float Angle(Vector3 a, Vector3 b) => System.MathF.Acos(System.Math.Clamp(Vector3.Dot(a.normalized, b.normalized), -1f, 1f)) * Mathf.Rad2Deg;
}
