// The host's part: registers the scenes, loads "Title" and plays the game on typed commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Names that down and up pass on unchanged: pad buttons and the three mouse buttons, which
	/// Input.GetMouseButton looks up as "mouse" plus the button number. Any other word must parse
	/// as a KeyCode.
	/// </summary>
	static readonly string[] s_Buttons = { "p0A", "p0BL", "p0BR", "p0START", "mouse0", "mouse1", "mouse2" };

	public static void Main()
	{
		Scenes.Register();
		Engine.Start("Title");
		string line;
		// Ends at the end of input or once the game has called Application.Quit. QuitRequested is
		// tested before ReadLine, so no line is read after a quit.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// A command with missing words or a bad number throws; "wait" alone gives an index
			// error, for example. The message is printed and reading goes on, so one typo does not
			// end the session.
			try { Execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		if (Engine.QuitRequested) Console.WriteLine("The game quit.");
	}

	static void Execute(string[] w)
	{
		if (w.Length == 0) return;
		switch (w[0])
		{
			// Engine.Run turns seconds into 60 frames each, rounded, so "wait 0.5" steps 30
			// frames. The invariant culture lets "0.5" parse under any system locale.
			case "wait": Engine.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "down":
			case "up":
				// A parsed key goes through key.ToString(), so a number also works: "5" becomes
				// Space. Enum.TryParse is case-sensitive here, so "space" is refused.
				string name = s_Buttons.Contains(w[1]) ? w[1] : Enum.TryParse(w[1], out KeyCode key) ? key.ToString() : null;
				if (name == null) Console.WriteLine("unknown key or button: " + w[1]);
				else Input.Press(name, w[0] == "down");
				break;
			case "axis": Input.SetAxis(w[1], Number(w[2])); break;
			case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); break;
			// Only the word after the command is kept, so at most one joystick name is set.
			// "joystick" alone clears the list.
			case "joystick": Input.SetJoystickNames(w.Skip(1).Take(1).ToArray()); break;
			// Object reports a missing name, and ?. then skips the call. The method name is sent
			// exactly as typed.
			case "send": Object(w[1])?.SendMessage(w[2]); break;
			case "look": Look(); break;
			// The remaining words are joined again, so a name with spaces such as "Main Camera"
			// can be shown.
			case "show": Show(Object(string.Join(" ", w.Skip(1)))); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	static float Number(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

	static GameObject Object(string name)
	{
		GameObject g = Engine.Find(name);
		if (g == null) Console.WriteLine("no object named " + name);
		return g;
	}

	static void Look()
	{
		Console.WriteLine($"scene {Engine.SceneName} at {Time.time:F2} s");
		Console.WriteLine("  cursor " + (Cursor.texture != null ? Cursor.texture.name : "default"));
		// Inactive objects are left out. An object with both Text and Image is listed as text.
		foreach (GameObject g in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			Text text = g.GetComponent<Text>();
			// An image's printed alpha is its colour alpha times its canvas renderer's alpha,
			// which changes while a CrossFadeAlpha tween runs.
			Image image = g.GetComponent<Image>();
			if (text != null) Console.WriteLine($"  text {g.name}: \"{text.text}\" alpha {text.color.a:F2}");
			else if (image != null) Console.WriteLine($"  image {g.name}: fill {image.fillAmount:F2} alpha {image.color.a * image.canvasRenderer.GetAlpha():F2}");
			else Console.WriteLine($"  {g.name} at {g.transform.position}");
		}
	}

	static void Show(GameObject g)
	{
		if (g == null) return;
		Console.WriteLine($"{g.name}: {(g.activeInHierarchy ? "active" : "inactive")} at {g.transform.position}, rotation {g.transform.rotation}");
		foreach (Component c in g.GetComponents<Component>())
		{
			Console.WriteLine("  " + c.GetType().Name);
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				Console.WriteLine($"    {f.Name} = {Describe(f.GetValue(c))}");
			// A Transform gets no property list, since its position and rotation are already in
			// the header line.
			if (c is Transform) continue;
			// DeclaredOnly keeps only properties of the component's own class, and of those only
			// the ones with a public setter are shown.
			foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(p => p.SetMethod?.IsPublic == true))
				Console.WriteLine($"    {p.Name} = {Describe(p.GetValue(c))}");
		}
	}

	/// <summary>
	/// Mesh counts red where r is above 0.5 and green where g is at least 0.1, so a planet mesh
	/// from Scenes shows 0 red and 0 green until painted. Strings skip the collection case so they
	/// print as text.
	/// </summary>
	static string Describe(object value) => value switch
	{
		null => "null",
		Material m => "{" + string.Join(", ", m.values.Select(v => $"{v.Key}={v.Value}")) + "}",
		Mesh m when m.colors is Color[] colors => $"{m.vertices.Length} vertices, {colors.Count(c => c.r > 0.5f)} red, {colors.Count(c => c.g >= 0.1f)} green",
		UnityEngine.Object o => o.name,
		System.Collections.IEnumerable e when !(value is string) => "[" + string.Join(", ", e.Cast<object>().Select(Describe)) + "]",
		_ => value.ToString()
	};
}
