using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ping-pongs the alpha of the first renderer found (sprite, then image, then text) between m_MinA
/// and m_MaxA.
/// </summary>
public class BlinkUIText : MonoBehaviour {

	//Transition value
	private bool m_GoUp = false;
	public float m_MaxA; //Maximal alpha value
	public float m_MinA; //minimal alpha value
	public float m_Speed; //Speed of transition

	public Vector2 m_MaxSpeed;

	//Only for tracking object of the script
	private SpriteRenderer m_SpriteRenderer;
	private Image m_ImageRenderer;

	public Text mUIText;

	private void Awake() {
		m_SpriteRenderer = GetComponent<SpriteRenderer>();
		m_ImageRenderer = GetComponent<Image>();
		// Any Text set in the inspector is replaced by this object's own Text, or null if it has
		// none.
		mUIText = GetComponent<Text>();
	}

	// Update is called once per frame
	void Update () {
		//Set up necessary alpha color
		Color colorA = new Color();
		// If none of the three components exist, colorA stays the default all-zero colour and
		// nothing is applied.
		if (m_SpriteRenderer != null) {
			colorA = m_SpriteRenderer.color;
		}
		else if (m_ImageRenderer != null) {
			colorA = m_ImageRenderer.color;
		}
		else if (mUIText != null) {
			colorA = mUIText.color;
		}

		//Fade alpha up to max
		if (m_GoUp)
		{
			colorA.a += m_Speed * Time.deltaTime;
			if (colorA.a >= m_MaxA)
			{
				colorA.a = m_MaxA;
				m_GoUp = false;
				// The speed is re-rolled at each end of the swing only when both bounds are
				// nonzero; otherwise m_Speed is kept.
				if( m_MaxSpeed.x != 0 && m_MaxSpeed.y != 0 ) {
					m_Speed = Random.Range(m_MaxSpeed.x, m_MaxSpeed.y);
				}
			}
		}
		//Fade alpha down to min
		else
		{
			colorA.a -= m_Speed * Time.deltaTime;
			if (colorA.a <= m_MinA)
			{
				colorA.a = m_MinA;
				m_GoUp = true;
				if( m_MaxSpeed.x != 0 && m_MaxSpeed.y != 0 ) {
					m_Speed = Random.Range(m_MaxSpeed.x, m_MaxSpeed.y);
				}
			}
		}

		//Apply color to needed object
		if (m_SpriteRenderer != null)
		{
			m_SpriteRenderer.color = colorA;
		}
		else if (m_ImageRenderer != null)
		{
			m_ImageRenderer.color = colorA;
		}
		else if (mUIText != null) {
			mUIText.color = colorA;
		}
	}

	//Set object alpha to 1
	public void OnDisable()
	{
		// Only the sprite or image is reset to full alpha; a Text-only object keeps its current
		// alpha.
		Color colorA = new Color();
		if (m_SpriteRenderer != null)
		{
			colorA = m_SpriteRenderer.color;
		}
		else if (m_ImageRenderer != null)
		{
			colorA = m_ImageRenderer.color;
		}

		colorA.a = 1.0f;
		if (m_SpriteRenderer != null)
		{
			m_SpriteRenderer.color = colorA;
		}
		else if (m_ImageRenderer != null)
		{
			m_ImageRenderer.color = colorA;
		}
	}
}
