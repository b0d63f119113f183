/*
 * Places an atmosphere plane m_Dist units opposite this object's forward direction at start, then
 * turns the object toward the main camera each frame; SetAtmosphereRatio sets the plane material's
 * "_alpha".
 */
using UnityEngine;

public class Atmosphere : MonoBehaviour {

	public Transform m_AtmospherePlane;
	public float m_Dist = 10;
	private float m_MaxAlpha = 0.85f;
	private float m_RatioMult = 1.25f;

	void Start()
	{
		m_AtmospherePlane.transform.localPosition = -transform.forward * m_Dist;
	}

	public void SetAtmosphereRatio(float ratio)
	{
		// Scaled then capped: 0.5 gives 0.625, while 0.8 gives 1.0 and is cut to 0.85.
		ratio *= m_RatioMult;
		if (ratio > m_MaxAlpha) {
			ratio = m_MaxAlpha;
		}
		m_AtmospherePlane.GetComponent<MeshRenderer> ().materials [0].SetFloat ("_alpha", ratio);
	}

	void Update()
	{
		transform.LookAt (Camera.main.transform.position, Vector3.up);
	}
}
