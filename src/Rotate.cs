using UnityEngine;

public class Rotate : MonoBehaviour {


	public Vector3 m_Rotation;

	// Update is called once per frame
	void Update () {
		// m_Rotation holds Euler degrees per second about the local axes.
		transform.Rotate( m_Rotation * Time.deltaTime );
	}
}
