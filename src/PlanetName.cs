/*
 * Shows a planet name over a backing image. After StartFadeOut, it fades the text and the image
 * together over one second and then deactivates the image object. Awake stores the image alpha set
 * in the editor as its full value, and SetPlanetName restores that value and cancels any running
 * fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlanetName : MonoBehaviour {

	public static PlanetName INSTANCE;
	public Image m_ImageContaine;
	private float m_MaxAlphaContainer;
	private bool m_FadingOut;
	private float m_TimeRemaining;
	private float m_FadeOutTime = 1;

	void Awake() {
		INSTANCE = this;
		m_MaxAlphaContainer = m_ImageContaine.color.a;
	}

	public void SetPlanetName( string name ) {
		m_FadingOut = false;
		m_ImageContaine.gameObject.SetActive( true );
		GetComponent< Text >().text = name;
		Color _Col = m_ImageContaine.color;
		_Col.a = m_MaxAlphaContainer;
		m_ImageContaine.color = _Col;
		_Col = GetComponent< Text >().color;
		_Col.a = 1;
		GetComponent< Text >().color = _Col;
	}

	public void StartFadeOut() {
		m_FadingOut = true;
		m_TimeRemaining = m_FadeOutTime;
	}

	void Update() {

		if( !m_FadingOut ) {
			return;
		}

		m_TimeRemaining -= Time.deltaTime;
		// Falls from 1 to 0; 0.25 s into the fade it is 0.75, so the text alpha is 0.75 and the
		// image gets 0.75 times its stored maximum.
		float _Ratio = m_TimeRemaining / m_FadeOutTime;

		Color _Col = GetComponent< Text >().color;
		_Col.a = _Ratio;
		GetComponent< Text >().color = _Col;

		_Col = m_ImageContaine.color;
		_Col.a = m_MaxAlphaContainer * _Ratio;
		m_ImageContaine.color = _Col;

		if( _Col.a <= 0 ) {
			m_FadingOut = false;
			m_ImageContaine.gameObject.SetActive( false );
		}
	}
}
