/*
 * FadeIn and FadeOut have empty bodies, so calling them has no effect.
 */
using UnityEngine;

public class GameOverPanel:MonoBehaviour
{

	public void FadeIn()
	{
	}

	public void FadeOut()
	{
	}
}
