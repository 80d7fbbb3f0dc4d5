/*
 * Maps the shared Interpolator's progress onto a Vector3 segment as start + progress * (end -
 * start), so all three components follow the same easing.
 */
using UnityEngine;

namespace zaltevik {
	public class Vector3Interpolator {
	    private Vector3 start;
	    private Vector3 delta;
	    private Interpolator interpo;
	
		public Vector3Interpolator() {
			
		}
		
		public Vector3Interpolator(Vector3 _start, Vector3 _end, Interpolator _interpo) {
	        start = _start;
	        delta = _end - _start;
	        interpo = _interpo;
	    }
	
	    public Vector3 getNextValue() {
	        return start + interpo.getInterpolatedValue() * delta;
	    }
	}
}
