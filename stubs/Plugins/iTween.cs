// Replaces the iTween plug-in (Bob Berkebile's tweening library): RotateBy, ScaleFrom, ScaleTo and
// Stop, read from the hashtable keys amount, scale, time, easetype, looptype, oncomplete and
// oncompletetarget. An iTween component on the target runs its tweens each frame; a new tween of a
// kind (rotation or scale) replaces the one of that kind under way on the object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInCirc,
        easeOutCirc,
        easeInOutCirc,
    }
    
    public enum LoopType
    {
        none,
        pingPong,
    }
    
    //! one tween under way: local Euler angles or local scale from From to To
    protected class Tween
    {
        public bool bRotation;
        public Vector3 From;
        public Vector3 To;
        public float Duration;
        public float Elapsed;
        public EaseType Ease;
        public LoopType Loop;
        public string OnComplete;
        public GameObject OnCompleteTarget;
    }
    
    protected List<Tween> Tweens = new List<Tween>();
    
    /// <summary>
    /// Turns the object's local Euler angles by "amount", in full turns (1 = 360 degrees).
    /// </summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Vector3 Start = target.transform.localEulerAngles;
        Launch(target, args, true, Start, Start + (Vector3)args["amount"] * 360.0f);
    }
    
    /// <summary>
    /// Sets the object's local scale to "scale" now and tweens it back to the scale it had.
    /// </summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 End = target.transform.localScale;
        target.transform.localScale = (Vector3)args["scale"];
        Launch(target, args, false, (Vector3)args["scale"], End);
    }
    
    //! tweens the object's local scale to "scale"
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false, target.transform.localScale, (Vector3)args["scale"]);
    }
    
    //! stops every tween on the object, leaving it where it is
    public static void Stop(GameObject target)
    {
        iTween Runner = target.GetComponent<iTween>();
        if (Runner != null)
        {
            Runner.Tweens.Clear();
        }
    }
    
    protected static void Launch(GameObject target, Hashtable args, bool bRotation, Vector3 From, Vector3 To)
    {
        iTween Runner = target.GetComponent<iTween>();
        if (Runner == null)
        {
            Runner = target.AddComponent<iTween>();
        }
        Runner.Tweens.RemoveAll(T => T.bRotation == bRotation);
        
        Tween NewTween = new Tween();
        NewTween.bRotation = bRotation;
        NewTween.From = From;
        NewTween.To = To;
        NewTween.Duration = (float)args["time"];
        NewTween.Ease = (EaseType)args["easetype"];
        NewTween.Loop = (LoopType)args["looptype"];
        NewTween.OnComplete = args["oncomplete"] as string;
        NewTween.OnCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
        Runner.Tweens.Add(NewTween);
    }
    
    void Update()
    {
        // A copy is walked, as a completion message may start or stop tweens.
        foreach (Tween T in Tweens.ToArray())
        {
            T.Elapsed += Time.deltaTime;
            float Phase = T.Elapsed / T.Duration;
            bool bDone = T.Loop == LoopType.none && Phase >= 1.0f;
            
            if (bDone)
            {
                Phase = 1.0f;
            }
            else if (T.Loop == LoopType.pingPong)
            {
                // Even passes go forward, odd passes come back.
                Phase = Phase % 2.0f;
                if (Phase > 1.0f)
                {
                    Phase = 2.0f - Phase;
                }
            }
            
            Vector3 Value = T.From + (T.To - T.From) * Ease(T.Ease, Phase);
            if (T.bRotation)
            {
                transform.localEulerAngles = Value;
            }
            else
            {
                transform.localScale = Value;
            }
            
            if (bDone)
            {
                Tweens.Remove(T);
                if (T.OnComplete != null)
                {
                    T.OnCompleteTarget.SendMessage(T.OnComplete);
                }
            }
        }
    }
    
    //! the circular easings, from 0 at t = 0 to 1 at t = 1
    protected static float Ease(EaseType E, float t)
    {
        switch (E)
        {
            case EaseType.easeInCirc:
                return 1.0f - (float)Math.Sqrt(1.0f - t * t);
            case EaseType.easeOutCirc:
                return (float)Math.Sqrt(1.0f - (t - 1.0f) * (t - 1.0f));
            default:
                if (t < 0.5f)
                {
                    return Ease(EaseType.easeInCirc, t * 2.0f) * 0.5f;
                }
                return 0.5f + Ease(EaseType.easeOutCirc, t * 2.0f - 1.0f) * 0.5f;
        }
    }
}
