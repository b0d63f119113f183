/*
 * After StartFade, raises the attached Image's alpha by twice deltaTime each frame until it is
 * fully opaque, which takes half a second from zero. StopAndHide makes the image transparent and
 * ends the fade.
 */
using UnityEngine;
using UnityEngine.UI;


public class ImageFadeIn : MonoBehaviour
{


	private bool m_Fading = false;
	private float m_FadeSpeed = 2f;
	private void Update()
	{
		if(m_Fading){

			Color tColor = base.GetComponent<Image>().color;
			tColor.a += Time.deltaTime * m_FadeSpeed;
			if(tColor.a >= 1)
			{
				tColor.a = 1;
				m_Fading = false;
			}

			base.GetComponent<Image>().color = tColor;
		}
	}

	public void StartFade()
	{
		m_Fading = true;
	}

	public void StopAndHide()
	{
		Color tColor = base.GetComponent<Image>().color;
		tColor.a = 0f;
		base.GetComponent<Image>().color = tColor;	
		m_Fading = false;
	}
}
