// Replaces AnimateRotation of the EZ GUI plug-in (Above and Beyond Software): turns an object's
// local Euler angles by a given amount over a duration through an interpolator, run each frame
// by EZAnimator.
using UnityEngine;

public class AnimateRotation : EZAnimation
{
    protected GameObject Target;
    protected Vector3 Start;
    protected Vector3 Change;
    protected Interpolator Interp;
    protected float Duration;
    protected float Elapsed;
    
    /// <summary>
    /// Starts turning the object by eulers (the only mode is By) from its angles now.
    /// </summary>
    public static AnimateRotation Do(GameObject sub, ANIM_MODE mode, Vector3 eulers, Interpolator interp, float duration)
    {
        AnimateRotation A = new AnimateRotation();
        A.Target = sub;
        A.Start = sub.transform.localEulerAngles;
        A.Change = eulers;
        A.Interp = interp;
        A.Duration = duration;
        EZAnimator.instance.Add(A);
        return A;
    }
    
    internal override bool Step(float DeltaTime)
    {
        Elapsed += DeltaTime;
        if (Elapsed >= Duration)
        {
            Target.transform.localEulerAngles = Start + Change;
            return false;
        }
        
        Target.transform.localEulerAngles = new Vector3(Interp(Elapsed, Start.x, Change.x, Duration),
                                                        Interp(Elapsed, Start.y, Change.y, Duration),
                                                        Interp(Elapsed, Start.z, Change.z, Duration));
        return true;
    }
}
