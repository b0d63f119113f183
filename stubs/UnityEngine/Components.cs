// A stand-in for Unity's engine: meshes, materials, curves, lights, animators, audio, cameras and the UI.
// Nothing is drawn or played: values are kept so they can be read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Mesh : Object
	{
		Color[] m_Colors = new Color[0];
		/// <summary>
		/// vertices and triangles are plain fields here, so assigning or reading them shares the
		/// array. Unity's Mesh properties copy it instead.
		/// </summary>
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Color[] colors { get => (Color[])m_Colors.Clone(); set => m_Colors = (Color[])value.Clone(); }
		public void GetColors(List<Color> colors) { colors.Clear(); colors.AddRange(m_Colors); }
		public void SetColors(List<Color> inColors) => m_Colors = inColors.ToArray();
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool m_Instanced;

		// As in Unity, reading mesh gives this filter its own copy of the shared mesh.
		public Mesh mesh
		{
			get
			{
				if (!m_Instanced && sharedMesh != null)
				{
					sharedMesh = new Mesh { name = sharedMesh.name, vertices = sharedMesh.vertices, triangles = sharedMesh.triangles, colors = sharedMesh.colors };
					m_Instanced = true;
				}
				return sharedMesh;
			}
		}

		internal override Component Copy() { MeshFilter c = (MeshFilter)base.Copy(); c.m_Instanced = false; return c; }
	}

	public class Material : Object
	{
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		public void SetFloat(string name, float value) => m_Floats[name] = value;
		public void SetColor(string name, Color value) => m_Colors[name] = value;
		public float GetFloat(string name) => m_Floats.TryGetValue(name, out float v) ? v : 0;
		public Color GetColor(string name) => m_Colors.TryGetValue(name, out Color v) ? v : default;
		// Host-facing: the values set on this material, by name.
		public IEnumerable<KeyValuePair<string, object>> values => m_Floats.Select(p => new KeyValuePair<string, object>(p.Key, p.Value)).Concat(m_Colors.Select(p => new KeyValuePair<string, object>(p.Key, p.Value)));
		internal Material Copy() => new Material { name = name, m_Floats = new Dictionary<string, float>(m_Floats), m_Colors = new Dictionary<string, Color>(m_Colors) };
	}

	public class MeshRenderer : Component
	{
		public Material[] materials = { new Material() };
		internal override Component Copy() { MeshRenderer c = (MeshRenderer)base.Copy(); c.materials = materials.Select(m => m.Copy()).ToArray(); return c; }
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1, 1, 1);
	}

	// Host-facing: the colours given are spread evenly over 0..1.
	public class Gradient
	{
		readonly Color[] m_Keys;
		public Gradient(params Color[] keys) { m_Keys = keys.Length > 0 ? keys : new[] { new Color(1, 1, 1) }; }

		public Color Evaluate(float time)
		{
			float f = Mathf.Clamp01(time) * (m_Keys.Length - 1);
			int i = Math.Min((int)f, m_Keys.Length - 1);
			Color a = m_Keys[i], b = m_Keys[Math.Min(i + 1, m_Keys.Length - 1)];
			float t = f - i;
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		readonly Keyframe[] m_Keys;
		public AnimationCurve(params Keyframe[] keys) { m_Keys = keys.OrderBy(k => k.time).ToArray(); }

		/// <summary>
		/// Keys are joined by straight lines here. Unity evaluates a smooth Hermite curve through
		/// each key's tangents.
		/// </summary>
		public float Evaluate(float time)
		{
			if (m_Keys.Length == 0) return 0;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			for (int i = 1; i < m_Keys.Length; i++)
				if (time <= m_Keys[i].time)
					return Mathf.Lerp(m_Keys[i - 1].value, m_Keys[i].value, (time - m_Keys[i - 1].time) / (m_Keys[i].time - m_Keys[i - 1].time));
			return m_Keys[m_Keys.Length - 1].value;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioSource : Behaviour
	{
		float m_Volume = 1;
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Texture2D : Object
	{
		/// <summary>
		/// Width and height are ignored here, while Unity makes a texture of that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, List<(float time, string method)>> m_Events = new Dictionary<string, List<(float, string)>>();
		float m_StateStart;
		int m_Fired;
		public float speed = 1;
		public string state { get; private set; }

		public void Play(string stateName) { state = stateName; m_StateStart = Time.time; m_Fired = 0; }

		// Host-facing: a clip event, as the state's animation would fire it after time seconds.
		public void AddEvent(string stateName, float time, string method)
		{
			if (!m_Events.ContainsKey(stateName)) m_Events[stateName] = new List<(float, string)>();
			m_Events[stateName].Add((time, method));
			m_Events[stateName].Sort();
		}

		internal void StepEvents()
		{
			while (enabled && gameObject.m_InScene && gameObject.activeInHierarchy && state != null && m_Events.TryGetValue(state, out List<(float time, string method)> events)
				&& m_Fired < events.Count && Time.time - m_StateStart >= events[m_Fired].time / speed - 1e-4f)
				gameObject.SendMessage(events[m_Fired++].method);
		}

		internal override Component Copy() { Animator c = (Animator)base.Copy(); c.state = null; return c; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Field of view is fixed at 60 here, while Unity's Camera.fieldOfView can be set.
		/// </summary>
		const float fieldOfView = 60;

		public static Camera main => Engine.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		// A plain perspective mapping: z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) * position.z, w = h * Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * w, (position.y / Screen.height * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Canvas : Behaviour { }

	public class RectTransform : Transform { }

	public class CanvasRenderer
	{
		float m_From = 1, m_To = 1, m_Start, m_Duration;

		public void SetAlpha(float alpha) { m_From = m_To = alpha; m_Duration = 0; }

		public float GetAlpha()
		{
			float t = m_Duration <= 0 ? 1 : (Time.time - m_Start) / m_Duration;
			return t >= 1 ? m_To : m_From + (m_To - m_From) * t;
		}

		internal void Tween(float alpha, float duration) { m_From = GetAlpha(); m_To = alpha; m_Start = Time.time; m_Duration = duration; }
	}

	public abstract class PropertyAttribute : Attribute { }
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1);
		public float fillAmount = 1;
		public CanvasRenderer canvasRenderer { get; private set; } = new CanvasRenderer();
		public RectTransform rectTransform => transform as RectTransform;
		/// <summary>
		/// ignoreTimeScale is ignored here, and the tween always follows Time.time. Unity can run
		/// it on unscaled time.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.Tween(alpha, duration);
		internal override Component Copy() { Image c = (Image)base.Copy(); c.canvasRenderer = new CanvasRenderer(); return c; }
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(1, 1, 1);
	}
}
