/*
 * Singleton that, once m_IsFading is set, lowers the attached AudioSource volume by m_FadeSpeed
 * per second; at speed 2, full volume reaches silence in half a second.
 */
using UnityEngine;

public class FAdeOutTitleMusic : MonoBehaviour {

	public static FAdeOutTitleMusic INSTANCE;

	public bool m_IsFading = false;
	public float m_FadeSpeed = 2;

	void Awake()
	{
		INSTANCE = this;
	}
	// Update is called once per frame
	void Update () {
		if (m_IsFading) {
			GetComponent<AudioSource> ().volume -= m_FadeSpeed * Time.deltaTime;
		}
	}
}
