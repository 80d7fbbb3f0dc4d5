/*
 * Interpolator whose progress rises past 1 and swings around it with shrinking amplitude, like a
 * damped spring. It ends when that decay falls below a cut-off rather than at step 1.
 */
using UnityEngine;

namespace zaltevik {
	public class ElasticInterpolator : Interpolator {
		private float X0 = 1;
	    private float damping,
	    			  omega;
	    private float phasis = -Mathf.PI / 2f;
	    private float attenuation = 1;
	    private float deltaAttenuation = 0.005f;
	
		public ElasticInterpolator() {}
		
		public ElasticInterpolator(float _duration, float _start, float _end, float _damping, float _omega, OnFinished _cb) : base(_duration, _cb) {
			initElasticInterpolator(_damping, _omega);
			defineFloatInterpolator(_start, _end);
		}
		
		public ElasticInterpolator(float _duration, Vector2 _start, Vector2 _end, float _damping, float _omega, OnFinished _cb) : base(_duration, _cb) {
			initElasticInterpolator(_damping, _omega);
			defineVector2Interpolator(_start, _end);
		}
		
		public ElasticInterpolator(float _duration, Vector3 _start, Vector3 _end, float _damping, float _omega, OnFinished _cb) : base(_duration, _cb) {
			initElasticInterpolator(_damping, _omega);
			defineVector3Interpolator(_start, _end);
		}

		private void initElasticInterpolator(float _damping, float _omega) {
			damping = _damping;
			omega = _omega;
		}

		/// <summary>
		/// The value is 1 + sin(omega*step - PI/2) * e^(-damping*step), which is 0 at step 0 and
		/// settles on 1. Once attenuation drops under 0.005, the value is forced to exactly 1.
		/// </summary>
		public override void computeNextInterpolatedValue() {
	        attenuation = Mathf.Exp(- damping * step);
	        interpolatedValue = X0 * (1 + Mathf.Sin(omega * step + phasis) * attenuation);
	        if (attenuation < deltaAttenuation) {
	        	interpolatedValue = 1;
	        }
	    }
	
	    public override void reset() {
	    	step = 0;
	    	attenuation = 1;
	    }
	
	    /// <summary>
	    /// The end depends only on damping: e^(-damping*step) &lt; 0.005 needs damping*step above
	    /// about 5.3. So damping 10 ends near step 0.53, and damping 2 runs past step 1, since step
	    /// is not clamped here.
	    /// </summary>
	    public override bool isFinished() {
	        bool ending = attenuation < deltaAttenuation;
			if (ending && cbOnFinished != null) {
				cbOnFinished();
			} else {
				computeNextValue();
			}
	        return ending;
	    }
	}
}
