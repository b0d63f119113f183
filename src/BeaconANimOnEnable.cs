/*
 * Restarts the "baconIN" animator state each time the object is enabled, and does nothing without
 * an Animator.
 */
using UnityEngine;

public class BeaconANimOnEnable : MonoBehaviour {
	void OnEnable()
	{
		Animator iAnimator = GetComponent<Animator> ();
		if (iAnimator != null) {
			iAnimator.Play("baconIN");
		}
	}
}
