// A stand-in for Unity's engine: objects, components, the transform hierarchy and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// No == operator is declared, so an object still compares unequal to null after Destroy,
	/// unlike Unity, whose Object overloads == to report destroyed objects as null.
	/// </summary>
	public class Object
	{
		string m_Name;
		public virtual string name { get => m_Name; set => m_Name = value; }
		public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, false, null, Quaternion.identity);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, null, false, position, rotation);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Engine.Instantiate(original, parent, worldPositionStays, null, Quaternion.identity);
		public static void Destroy(Object obj) { if (obj != null) Engine.s_Destroyed.Add(obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true, m_InScene;
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_Components.Add(new Transform { m_GameObject = this });
			if (inScene) { m_InScene = true; Engine.Objects.Add(this); }
		}

		public Transform transform => (Transform)m_Components[0];
		public bool activeSelf => m_Active;
		public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy && m_InScene && !Engine.s_Building) Engine.Activated(transform, value, true);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_Components) if (c is T t) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : class => m_Components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { m_GameObject = this };
			if (c is Transform t)
			{
				Transform old = transform;
				t.m_Pos = old.m_Pos; t.m_Rot = old.m_Rot; t.localScale = old.localScale;
				if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = t;
				t.m_Parent = old.m_Parent;
				foreach (Transform ch in old.m_Children) { ch.m_Parent = t; t.m_Children.Add(ch); }
				m_Components[0] = t;
			}
			else m_Components.Add(c);
			return c;
		}

		public void SendMessage(string methodName)
		{
			if (!Broadcast(methodName)) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		// Calls the method on every live behaviour of this object; true when one had it.
		internal bool Broadcast(string methodName, params object[] args)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour b && Engine.Live(b)) received |= b.Send(methodName, args);
			return received;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject.transform;
		public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
		public T GetComponent<T>() where T : class => m_GameObject.GetComponent<T>();
		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour b && b.m_Awoken && gameObject.m_InScene && gameObject.activeInHierarchy) b.Send(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		List<Routine> m_Routines = new List<Routine>();

		class Routine { public IEnumerator m_Body; public float m_Until; public int m_Frame; }

		/// <summary>
		/// Returns void, unlike Unity's StartCoroutine, which returns a Coroutine that can be
		/// yielded on or stopped.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { m_Body = routine, m_Frame = Engine.s_Frame };
			m_Routines.Add(r);
			Advance(r);
		}

		public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public void StartCoroutine(string methodName, object value)
		{
			System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			StartCoroutine((IEnumerator)Engine.Call(m, this, value == null ? null : new[] { value }));
		}

		public void StopAllCoroutines() => m_Routines.Clear();

		void Advance(Routine r)
		{
			if (!r.m_Body.MoveNext()) { m_Routines.Remove(r); return; }
			r.m_Until = r.m_Body.Current is WaitForSeconds w ? Time.time + w.m_Seconds : 0;
		}

		internal void StepCoroutines()
		{
			foreach (Routine r in m_Routines.ToArray())
				if (m_Routines.Contains(r) && r.m_Frame != Engine.s_Frame && Time.time >= r.m_Until - 1e-4f) Advance(r);
		}

		internal bool Send(string name, params object[] args)
		{
			System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), name, args.Length);
			if (m == null) return false;
			Engine.Call(m, this, args.Length == 0 ? null : args);
			return true;
		}

		internal override Component Copy()
		{
			MonoBehaviour c = (MonoBehaviour)base.Copy();
			c.m_Routines = new List<Routine>();
			c.m_Awoken = c.m_Started = false;
			return c;
		}
	}

	public class WaitForSeconds
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	/// <summary>
	/// Advance gives this no wait of its own, so it resumes at a later StepCoroutines call just as
	/// a null yield does, whereas Unity resumes it at the end of the same frame.
	/// </summary>
	public class WaitForEndOfFrame { }

	public class Transform : Component
	{
		internal Vector3 m_Pos;
		internal Quaternion m_Rot = Quaternion.identity;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		public Vector3 localScale = Vector3.one;

		public new Transform transform => this;
		public Vector3 localPosition { get => m_Pos; set => m_Pos = value; }
		public Quaternion localRotation { get => m_Rot; set => m_Rot = value.normalized; }
		public Transform parent { get => m_Parent; set => SetParent(value); }
		public int childCount => m_Children.Count;
		public Transform GetChild(int index) => m_Children[index];

		public Vector3 position
		{
			get => m_Parent == null ? m_Pos : m_Parent.TransformPoint(m_Pos);
			set => m_Pos = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => m_Parent == null ? m_Rot : m_Parent.rotation * m_Rot;
			set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
		}

		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_Pos + m_Rot * Vector3.Scale(localScale, point);
			return m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if (m_Parent != null) point = m_Parent.InverseTransformPoint(point);
			Vector3 p = Quaternion.Inverse(m_Rot) * (point - m_Pos);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void SetParent(Transform parent) => SetParent(parent, true);

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			m_Parent?.m_Children.Remove(this);
			m_Parent = parent;
			parent?.m_Children.Add(this);
			// Only position and rotation are restored, so localScale keeps its old value; Unity
			// also changes localScale to keep the world scale.
			if (worldPositionStays) { position = pos; rotation = rot; }
		}

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public void Rotate(Vector3 eulers) => localRotation = m_Rot * Quaternion.Euler(eulers);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 1f / 60;
		public static float time { get; internal set; }
	}
}
