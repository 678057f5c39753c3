// Replaces EZAnimation of the EZ GUI plug-in (Above and Beyond Software): the base of the
// animations that EZAnimator runs, the ANIM_MODE and Interpolator types, and the Penner easings
// circInOut and cubicInOut that the game hands to AnimateRotation.
using System;
using UnityEngine;

public abstract class EZAnimation
{
    public enum ANIM_MODE
    {
        By,
    }
    
    public delegate float Interpolator(float time, float start, float change, float duration);
    
    //! advances the animation by a frame's time; false once it has finished
    internal abstract bool Step(float DeltaTime);
    
    //! circular ease in and out: from start at time 0 to start + change at duration
    public static float circInOut(float time, float start, float change, float duration)
    {
        float t = time / (duration * 0.5f);
        if (t < 1.0f)
        {
            return start - change * 0.5f * ((float)Math.Sqrt(1.0f - t * t) - 1.0f);
        }
        t -= 2.0f;
        return start + change * 0.5f * ((float)Math.Sqrt(1.0f - t * t) + 1.0f);
    }
    
    //! cubic ease in and out: from start at time 0 to start + change at duration
    public static float cubicInOut(float time, float start, float change, float duration)
    {
        float t = time / (duration * 0.5f);
        if (t < 1.0f)
        {
            return start + change * 0.5f * t * t * t;
        }
        t -= 2.0f;
        return start + change * 0.5f * (t * t * t + 2.0f);
    }
}
