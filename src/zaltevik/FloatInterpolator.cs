/*
 * Maps the shared Interpolator's progress onto a float range as start + progress * (end - start);
 * progress 0.5 from 2 to 6 gives 4.
 */
using UnityEngine;

namespace zaltevik {
	public class FloatInterpolator {
	    private float start;
	    private float delta;
	    private Interpolator interpo;
	
		public FloatInterpolator() {
			
		}
		
		public FloatInterpolator(float _start, float _end, Interpolator _interpo) {
	        start = _start;
	        delta = _end - _start;
	        interpo = _interpo;
	    }
	
	    public float getNextValue() {
	        return start + interpo.getInterpolatedValue() * delta;
	    }
	}
}
