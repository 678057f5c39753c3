// Replaces EZAnimator of the EZ GUI plug-in (Above and Beyond Software): the scene's one runner of
// EZ GUI animations, made on first use, stepping each under way every frame.
using System.Collections.Generic;
using UnityEngine;

public class EZAnimator : MonoBehaviour
{
    protected static EZAnimator Instance;
    
    protected List<EZAnimation> Animations = new List<EZAnimation>();
    
    //! the runner, made on its own object when the scene has none
    public static EZAnimator instance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new GameObject("EZAnimator").AddComponent<EZAnimator>();
            }
            return Instance;
        }
    }
    
    internal void Add(EZAnimation A)
    {
        Animations.Add(A);
    }
    
    //! stops every animation under way, leaving the objects where they are
    public void StopAll()
    {
        Animations.Clear();
    }
    
    void Update()
    {
        foreach (EZAnimation A in Animations.ToArray())
        {
            if (!A.Step(Time.deltaTime))
            {
                Animations.Remove(A);
            }
        }
    }
}
