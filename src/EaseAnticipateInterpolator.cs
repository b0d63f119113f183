/*
 * Anticipate easing: with tension s and normalised time t it returns start + change * t²((s+1)t −
 * s), which dips below the start before ending at start + change.
 */
using UnityEngine;

public class EaseAnticipateInterpolator : Interpolator {

	private float mTension = 2;
	
	public void setFactor(float factor){
		mTension = factor;
	}

	public override float apply(float currentTime,float startValue,float changeInValue,float duration){
		// duration must be nonzero. With s = 2, t = 0.5 gives -0.125 and t = 1 gives 1.
		currentTime /= duration;
		float result = currentTime * currentTime * ((mTension + 1) * currentTime - mTension);
		return changeInValue * result + startValue;
	}
	
	public override Vector3 apply(float currentTime,Vector3 startValue,Vector3 changeInValue,float duration){
		currentTime /= duration;
		float result = currentTime * currentTime * ((mTension + 1) * currentTime - mTension);	
		return changeInValue * result + startValue;
	}
	
}
