/*
 * Places a flower at a point with its forward axis aimed at the current planet's centre, a random
 * roll about that axis and a uniform random scale within m_ScaleRange.
 */
using UnityEngine;

public class FlowerItem : MonoBehaviour {

	public Vector2 m_ScaleRange = new Vector2(0.9f, 1.1f);

	public void Spawn (Vector3 Pos) {

		transform.position = Pos;


		transform.LookAt (MainApplication .INSTANCE .GetCurPlanete().transform.position );
		Vector3 newEuler = transform.localRotation.eulerAngles;
		newEuler.z = Random.Range (0f, 360);
		transform.localRotation = Quaternion.Euler (newEuler);

		transform.localScale = new Vector3 (1, 1, 1) * Random.Range (m_ScaleRange.x, m_ScaleRange.y);
	}

}
