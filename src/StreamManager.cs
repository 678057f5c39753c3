using UnityEngine;

//! a singleton that loads the conversations' animation clips
public class StreamManager : MonoBehaviour
{
    static StreamManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public static StreamManager GetInstance()
    {
        return Instance;
    }

    //! loads the AnimationClip at Path from Resources and hands it to Callback (null if there is none)
    public void StreamAnimation(string Path, PublicConstants.AnimationStreamCallback Callback)
    {
        Callback(Resources.Load<AnimationClip>(Path));
    }
}
