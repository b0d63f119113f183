/*
 * Base for easing curves: apply maps elapsed time, start value, total change and duration to the
 * eased value, for floats or Vector3.
 */
using UnityEngine;

public abstract class Interpolator  {
	
	protected Interpolator(){
	}
	
	public abstract float apply(float currentTime,float startValue,float changeInValue,float duration);
	
	public abstract Vector3 apply(float currentTime,Vector3 startValue,Vector3 changeInValue,float duration);
	
}
