/*
 * Whenever the light is enabled, eases it back up to the intensity it had in Awake;
 * SetLightState(false) sets it to zero at once.
 */
using UnityEngine;

public class PlayerLight : MonoBehaviour {

	public bool m_IsDisabled;
	private Light m_LightComponent;

	public float m_LerpSpeed = 5;

	public float m_MaxIntensity = 2;

	void Awake() {
		m_LightComponent = GetComponent< Light >();
		m_MaxIntensity = m_LightComponent.intensity;
	}
	
	public void SetLightState( bool state ) {
		m_IsDisabled = !state;
		if( m_IsDisabled ) {
			m_LightComponent.intensity = 0;
		}
	}

	void Update() {
		if( !m_IsDisabled && m_LightComponent.intensity < m_MaxIntensity ) {
			// Each frame closes about deltaTime × speed of the remaining gap; at 60 fps and a
			// speed of 5 that is about 8% per frame.
			m_LightComponent.intensity = Mathf.Lerp( m_LightComponent.intensity, m_MaxIntensity, Time.deltaTime * m_LerpSpeed );

			if( m_LightComponent.intensity > m_MaxIntensity ) {
				m_LightComponent.intensity = m_MaxIntensity;
			}
		}
	}
}
