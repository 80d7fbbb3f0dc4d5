/*
 * Maps the shared Interpolator's progress onto a Vector2 segment as start + progress * (end -
 * start), so both components follow the same easing.
 */
using UnityEngine;

namespace zaltevik {
	public class Vector2Interpolator {
	    private Vector2 start;
	    private Vector2 delta;
	    private Interpolator interpo;
	
		public Vector2Interpolator() {
			
		}
		
		public Vector2Interpolator(Vector2 _start, Vector2 _end, Interpolator _interpo) {
	        start = _start;
	        delta = _end - _start;
	        interpo = _interpo;
	    }
	
	    public Vector2 getNextValue() {
	        return start + interpo.getInterpolatedValue() * delta;
	    }
	}
}
