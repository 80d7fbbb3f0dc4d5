/*
 * Interpolator whose progress is step raised to a power: powers above 1 start slowly and speed up,
 * and powers below 1 start fast and slow down.
 */
using UnityEngine;

namespace zaltevik {
	public class PowInterpolator : Interpolator {
	    private float pow;
	    
		public PowInterpolator() {
			
		}
		
	    public PowInterpolator(float _duration, float _start, float _end, float _pow, OnFinished _cb) : base(_duration, _cb) {
	    	initPowInterpolator(_pow);
	        defineFloatInterpolator(_start, _end);
	    }
	
	    public PowInterpolator(float _duration, Vector2 _start, Vector2 _end, float _pow, OnFinished _cb) : base(_duration, _cb) {
	        initPowInterpolator(_pow);
	        defineVector2Interpolator(_start, _end);
	    }
	    
	     public PowInterpolator(float _duration, Vector3 _start, Vector3 _end, float _pow, OnFinished _cb) : base(_duration, _cb) {
	        initPowInterpolator(_pow);
	        defineVector3Interpolator(_start, _end);
	    }
	
	    private void initPowInterpolator(float _pow) {
	    	pow = _pow;
	    }
	
	    public override void computeNextInterpolatedValue() {
		    // Power 2 multiplies directly instead of calling Mathf.Pow. Step 0.5 gives 0.25 with
		    // power 2 and 0.125 with power 3.
		    if (pow == 2) {
	    		interpolatedValue = step * step;
	    	} else {
	    		interpolatedValue = Mathf.Pow(step, pow);
	    	}
	    }
	}
}
