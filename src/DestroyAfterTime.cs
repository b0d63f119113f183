using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {

	public float m_TimeBeforeDestruction = 5;

	// Update is called once per frame
	void Update () {

		m_TimeBeforeDestruction -= Time.deltaTime;
		if (m_TimeBeforeDestruction <= 0) {
			Destroy(this.gameObject);
		}
	}
}
