/*
 * Interpolator whose progress equals the step, so values move at a constant rate from start to end
 * over the duration; at step 0.25, a float going from 0 to 8 reads 2.
 */
using UnityEngine;

namespace zaltevik {
	public class LinearInterpolator : Interpolator {
		
		public LinearInterpolator() {}
		
	    public LinearInterpolator(float _duration, float _start, float _end, OnFinished _cb) : base(_duration, _cb) {
	        defineFloatInterpolator(_start, _end);
	    }
	
	    public LinearInterpolator(float _duration, Vector2 _start, Vector2 _end, OnFinished _cb) : base(_duration, _cb) {
	        defineVector2Interpolator(_start, _end);
	    }
	    
	     public LinearInterpolator(float _duration, Vector3 _start, Vector3 _end, OnFinished _cb) : base(_duration, _cb) {
	        defineVector3Interpolator(_start, _end);
	    }
	
	    public override void computeNextInterpolatedValue() {
	        interpolatedValue = step;
	    }
	}
}
