using UnityEngine;

//! a handle on one animation state of a character, for nodes that drive the clip by hand
public class CharacterAnimationController
{
    protected AnimationState State;

    public CharacterAnimationController(AnimationState S)
    {
        State = S;
    }

    public void SetSpeed(float Speed)
    {
        State.speed = Speed;
    }

    /// <summary>
    /// Moves the state's time by DT (by DT times its speed when bScaleBySpeed), as the nodes do
    /// with the speed at zero; the time stops at the end of the clip, or wraps round for Loop.
    /// </summary>
    public void AdvanceTime(float DT, bool bScaleBySpeed)
    {
        if (bScaleBySpeed)
        {
            DT *= State.speed;
        }
        float NewTime = State.time + DT;
        if (State.wrapMode == WrapMode.Loop)
        {
            NewTime = NewTime % State.length;
        }
        else
        {
            NewTime = Mathf.Min(NewTime, State.length);
        }
        State.time = NewTime;
    }

    public float GetLength()
    {
        return State.length;
    }

    public float GetTime()
    {
        return State.time;
    }

    public void SetTime(float T)
    {
        State.time = T;
    }
}
