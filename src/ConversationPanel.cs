using System.Collections.Generic;
using UnityEngine;

//! the panel of the UI prefab that plays a conversation, one node after another, frame by frame
[ExecuteInEditMode]
public class ConversationPanel : MonoBehaviour
{
    static ConversationPanel Instance;

    protected ConversationNode Current;
    protected bool bCurrentPreloaded;
    protected bool bCurrentBegun;
    protected float DelayTime;
    //! the nodes played so far, unloaded when the conversation ends
    protected List<ConversationNode> Played = new List<ConversationNode>();

    void Awake()
    {
        Instance = this;
    }

    public static ConversationPanel GetInstance()
    {
        return Instance;
    }

    //! plays the chain that starts at First
    public void StartConversation(ConversationNode First)
    {
        StartNode(First);
    }

    public bool IsPlaying()
    {
        return Current != null;
    }

    //! preloads N with the flags fixed; a null N ends the conversation
    void StartNode(ConversationNode N)
    {
        Current = N;
        bCurrentPreloaded = false;
        bCurrentBegun = false;
        DelayTime = 0;
        if (N == null)
        {
            EndConversation();
            return;
        }
        if (!Played.Contains(N))
        {
            Played.Add(N);
        }
        N.StartPreload(OnPreloadComplete, true);
    }

    void OnPreloadComplete(bool bFlagsFixed)
    {
        Current.SetPreloaded();
        bCurrentPreloaded = true;
    }

    /// <summary>
    /// Waits out the node's preload and Delay, calls Begin, then Update each frame until it returns
    /// false, then Finish, and moves on. Update first runs on the frame after Begin, unless the node
    /// can finish instantly: then it hands on in the same frame.
    /// </summary>
    void Update()
    {
        while (Current != null)
        {
            if (!bCurrentPreloaded || !Current.IsFinishedPreloading())
            {
                return;
            }
            if (!bCurrentBegun)
            {
                if (DelayTime < Current.Delay)
                {
                    DelayTime += Time.deltaTime;
                    return;
                }
                bCurrentBegun = true;
                Current.Begin();
                if (!Current.CanFinishInstantly())
                {
                    return;
                }
            }
            if (Current.Update())
            {
                return;
            }
            Current.Finish();
            StartNode(Current.GetNextNode());
        }
    }

    //! unloads every node that played: Unload, then UnloadFinal for what outlived its step
    void EndConversation()
    {
        foreach (ConversationNode N in Played)
        {
            N.Unload();
        }
        foreach (ConversationNode N in Played)
        {
            N.UnloadFinal();
        }
        Played.Clear();
    }
}
