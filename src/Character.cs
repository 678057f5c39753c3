using UnityEngine;

//! a character in the scene, animated by its Animation component
public class Character : MonoBehaviour
{
    public PublicConstants.Character CharacterType;
    public string WalkAnimationName;
    public Transform RightHandBone;

    protected string DefaultIdle;

    //! the length of the named clip on this character
    public float GetAnimationLength(string Name)
    {
        return animation[Name].length;
    }

    public string GetWalkAnimationName()
    {
        return WalkAnimationName;
    }

    /// <summary>
    /// Cross-fades to the named state over Blend seconds with the given wrap mode, and returns a
    /// controller on that state. The weight is the full one the nodes pass; this engine blends alone.
    /// </summary>
    public CharacterAnimationController PlayAnimation(string Name, float Blend, float Weight, WrapMode Mode)
    {
        AnimationState State = animation[Name];
        State.wrapMode = Mode;
        animation.CrossFade(Name, Blend);
        return new CharacterAnimationController(State);
    }

    //! the idle that the character rests in from now on
    public void SetDefaultIdle(string Name)
    {
        DefaultIdle = Name;
    }

    public NavMeshAgent GetAgent()
    {
        return GetComponent<NavMeshAgent>();
    }

    public Transform GetRightHandBone()
    {
        return RightHandBone;
    }
}
