/*
 * Base of the easing animations. A step runs from 0 towards 1 at 1/duration per second, subclasses
 * turn it into a progress value, and a float, Vector2 or Vector3 helper maps that progress onto
 * the constructor's start and end. Callers poll isFinished once per frame, which advances the
 * step, then read the value through the getValueAs method matching the constructor used.
 */
using UnityEngine;

namespace zaltevik {
	public abstract class Interpolator {
	    protected float step;
	    protected float speed;
	    protected float interpolatedValue;
	
	    protected OnFinished cbOnFinished;
	    public delegate void OnFinished();
	
	    private FloatInterpolator floatInterpolator;
	    private Vector2Interpolator vector2Interpolator;
	    private Vector3Interpolator vector3Interpolator;
	    
	    public Interpolator() {}
	
	    public Interpolator(float _duration, OnFinished _cb) {
	        // A duration of 0.5 gives speed 2, so at 60 frames per second step grows by about
	        // 0.033 per frame; a duration of 0 gives an infinite float speed.
	        speed = 1 / _duration;
	        cbOnFinished = _cb;
	        step = 0;
	    }
	    
	    public void computeNextValue() {
			step += speed * Time.deltaTime;
		    computeNextInterpolatedValue();
	    }
	    
	    public virtual void computeNextInterpolatedValue() {}
	
	    public virtual void reset() {
	    	step = 0;
	    }
	    
	    /// <summary>
	    /// When the next advance would pass 1, step is clamped to exactly 1 and false is returned;
	    /// the next call sees step &gt;= 1 and returns true. The callback runs on every call that
	    /// returns true.
	    /// </summary>
	    public virtual bool isFinished() {
	    	bool nextValueOverLimit = step + speed * Time.deltaTime > 1;
	    	bool ending = step >= 1;
	    	
	        if (ending && cbOnFinished != null) {
	            cbOnFinished();
	        } else if(nextValueOverLimit) {//if the next value is beyond the limit, we stop at 1 to have exact value
	        	step = 1;
				computeNextInterpolatedValue();
	        } else {
	        	computeNextValue();
	        }
	        return ending;
	    }
	
	    /// <summary>
	    /// Holds 0 until computeNextInterpolatedValue first runs.
	    /// </summary>
	    public float getInterpolatedValue() {
	        return interpolatedValue;
	    }
	
	    protected void defineFloatInterpolator(float _start, float _end) {
	        floatInterpolator = new FloatInterpolator(_start, _end, this);
	    }
	
	    protected void defineVector2Interpolator(Vector2 _start, Vector2 _end) {
	        vector2Interpolator = new Vector2Interpolator(_start, _end, this);
	    }
	
	    protected void defineVector3Interpolator(Vector3 _start, Vector3 _end) {
	        vector3Interpolator = new Vector3Interpolator(_start, _end, this);
	    }
	
	    /// <summary>
	    /// Each subclass constructor defines only one of the three helpers, so only the matching
	    /// getter has one to read.
	    /// </summary>
	    public float getValueAsFloat() {
	        return floatInterpolator.getNextValue();
	    }
	
	    public Vector2 getValueAsVector2() {
	        return vector2Interpolator.getNextValue();
	    }
	
	    public Vector3 getValueAsVector3() {
	        return vector3Interpolator.getNextValue();
	    }

	    public float getStep() {
	    	return step;
	    }
	}
}
