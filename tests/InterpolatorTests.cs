/*
 * Checks three easing interpolators. Each test calls apply with elapsed time, start value, change
 * and duration, then compares float and Vector3 results at the start, middle and end of the
 * duration.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class InterpolatorTests
{
	[Fact]
	public void EaseAnticipateDipsBelowStartThenReachesEnd()
	{
		EaseAnticipateInterpolator ease = new EaseAnticipateInterpolator();
		Assert.Equal(10f, ease.apply(0, 10, 4, 2), 4);
		// t = 0.5 with tension 2: 0.25 * (1.5 - 2) = -0.125
		Assert.Equal(10f - 0.5f, ease.apply(1, 10, 4, 2), 4);
		// At time 2 of duration 2, t = 1, so the value is the start plus the whole change: 10 + 4
		// = 14.
		Assert.Equal(14f, ease.apply(2, 10, 4, 2), 4);
		// The Vector3 overload applies the same -0.125 factor to each component, with start zero
		// and change (1,1,1).
		Assert.Equal(new Vector3(1, 1, 1) * -0.125f, ease.apply(1, Vector3.zero, new Vector3(1, 1, 1), 2));
	}

	[Fact]
	public void EaseAnticipateOverShootIsHalfwayAtTheMiddle()
	{
		EaseAnticipateOverShoot ease = new EaseAnticipateOverShoot();
		// The quarter-way check below depends on this factor.
		ease.setFactor(2);
		Assert.Equal(0f, ease.apply(0, 0, 1, 1), 4);
		Assert.Equal(0.5f, ease.apply(0.5f, 0, 1, 1), 4);
		// t = 0.25, s = 3: 0.5 * 0.25 * (4 * 0.5 - 3) = -0.125
		Assert.Equal(-0.125f, ease.apply(0.25f, 0, 1, 1), 4);
		Assert.Equal(1f, ease.apply(1, 0, 1, 1), 4);
		// Time 2 of duration 2 gives t = 1, so the result is start (1,1,1) plus change (-1,0,0),
		// which is (0,1,1).
		Assert.Equal(new Vector3(0, 1, 1), ease.apply(2, new Vector3(1, 1, 1), -new Vector3(1, 0, 0), 2));
	}

	[Fact]
	public void EaseOutQuintRisesFastAndEndsAtTarget()
	{
		EaseOutQuintInterpolator ease = new EaseOutQuintInterpolator();
		Assert.Equal(5f, ease.apply(0, 5, 10, 4), 4);
		// t = 0.5: 1 - 0.5^5 = 0.96875
		Assert.Equal(5f + 9.6875f, ease.apply(2, 5, 10, 4), 4);
		Assert.Equal(15f, ease.apply(4, 5, 10, 4), 4);
		// The Vector3 overload gives the same 0.96875 at t = 0.5 on a unit x change.
		Assert.Equal(new Vector3(0.96875f, 0, 0), ease.apply(2, Vector3.zero, new Vector3(1, 0, 0), 4));
	}
}
