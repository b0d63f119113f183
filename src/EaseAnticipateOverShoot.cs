using UnityEngine;

public class EaseAnticipateOverShoot : Interpolator {

	private float mTension = 3;
	
	public void setFactor(float factor){
		mTension = factor * 1.5f;
	}
	
	static float anticipate (float t, float s) {
		return t * t * ((s + 1) * t - s);
	}
	
	static float overshoot (float t, float s) {
		return t * t * ((s + 1) * t + s);
	}
	public float getInterpolation (float t) {
		// anticipate(t, s) = t * t * ((s + 1) * t - s)
		// overshoot(t, s) = t * t * ((s + 1) * t + s)
		// f(t) = 0.5 * anticipate(t * 2, s), when t < 0.5
		// f(t) = 0.5 * (overshoot(t * 2 - 2, s) + 2), when t <= 1.0
		if (t < 0.5f) 
			return 0.5f * anticipate(t * 2.0f, mTension);
		else 
			return 0.5f * (overshoot(t * 2.0f - 2.0f, mTension) + 2.0f);
	}
	
	public override float apply(float currentTime, float startValue, float changeInValue, float duration) {

		currentTime /= duration;
		float result = getInterpolation(currentTime);
		
		return changeInValue * result + startValue;
	}
	
	public override Vector3 apply (float currentTime, Vector3 startValue, Vector3 changeInValue, float duration){
		currentTime /= duration;
		float result = getInterpolation(currentTime);
		return changeInValue * result + startValue;
	}
}
