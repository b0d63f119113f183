/*
 * Quintic ease-out: time is normalised and shifted by one, and (t−1)^5 + 1 runs from 0 at t = 0 to
 * 1 at t = 1, covering most of the change early.
 */
using UnityEngine;

public class EaseOutQuintInterpolator : Interpolator {

	
	
	public override float apply(float currentTime,float startValue,float changeInValue,float duration) {
		currentTime /= duration;
		currentTime--;
		// At half the duration, (−0.5)^5 + 1 = 0.96875, so almost all of the change is done.
		return changeInValue * (currentTime * currentTime * currentTime * currentTime * currentTime + 1) + startValue;
	}
	
	public override Vector3 apply(float currentTime,Vector3 startValue,Vector3 changeInValue,float duration) {
		currentTime /= duration;
		currentTime--;
		return changeInValue * (currentTime * currentTime * currentTime * currentTime * currentTime + 1) + startValue;
	}
	
}
