/*
 * Each frame turns to face the target, keeping only the Y angle, and then orbits the rotater
 * around the world origin about its own right axis at m_Speed degrees per second.
 */
using UnityEngine;

public class SeekingMob : MonoBehaviour {

	public Transform m_RotaterTransform;
	public Transform m_Target;
	public float m_Speed = 10;
	
	// Update is called once per frame
	void Update () {
		OrientToTarget();
		GoForward();
	}
	
	void GoForward() {
		m_RotaterTransform.RotateAround(Vector3.zero, transform.right, m_Speed * Time.deltaTime);
	}

	void OrientToTarget() {
		if( m_Target == null ) {
			return;
		}
		transform.LookAt(m_Target);
		transform.localRotation = Quaternion.Euler(0, transform.localRotation.eulerAngles.y, 0);;
	}
}
