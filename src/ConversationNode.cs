using System.Collections.Generic;

//! one step of a conversation: a plain object, chained to the next step by NextNode
/// <summary>
/// The defaults suit a node without branches: it preloads, protects and unloads its NextNode.
/// Nodes with branches override the child members.
/// </summary>
public class ConversationNode
{
    public float Delay;
    public ConversationNode NextNode;
    public bool bPreloaded;
    public bool bStarted;
    public float fTime;

    //! chain the node that follows this one
    public virtual void SetNextNode(ConversationNode N)
    {
        NextNode = N;
    }

    //! the node that plays after this one, null at the end of the chain
    public virtual ConversationNode GetNextNode()
    {
        return NextNode;
    }

    //! release what the preload took
    public virtual void Unload()
    {
        bPreloaded = false;
    }

    //! release what must outlive the node's own step; called once the conversation has ended
    public virtual void UnloadFinal()
    {
    }

    //! load what the node needs, then call PreloadingCompletes
    protected virtual void Preload(PublicConstants.FixedFlagsCallback PreloadingCompletes, bool bFlagsFixed)
    {
        SetPreloaded();
        PreloadingCompletes(bFlagsFixed);
    }

    //! the public way in to Preload
    public void StartPreload(PublicConstants.FixedFlagsCallback PreloadingCompletes, bool bFlagsFixed)
    {
        Preload(PreloadingCompletes, bFlagsFixed);
    }

    //! the node starts playing
    public virtual void Begin()
    {
        fTime = 0;
        bStarted = true;
    }

    //! called each frame while the node plays; false when it is done
    public virtual bool Update()
    {
        return false;
    }

    //! the node has stopped playing
    public virtual void Finish()
    {
    }

    //! true when Begin, Update and Finish may all run in one frame
    public virtual bool CanFinishInstantly()
    {
        return false;
    }

    public virtual bool IsFinishedPreloading()
    {
        return bPreloaded;
    }

    //! true when the node is ready as soon as Preload returns, so its children preload along with it
    public virtual bool PreloadsInstantly()
    {
        return false;
    }

    //! this node and the nodes that it keeps loaded
    public void GetProtectedNodeList(List<ConversationNode> L)
    {
        L.Add(this);
        GetProtectedChildNodeList(L);
    }

    public virtual void GetProtectedChildNodeList(List<ConversationNode> L)
    {
        if (PreloadsInstantly() && NextNode != null)
        {
            NextNode.GetProtectedNodeList(L);
        }
    }

    //! adds to UnloadList the children to unload, unless one of them must stay loaded
    public virtual void GetUnloadChildren(List<ConversationNode> DoNotUnloadThese, List<ConversationNode> UnloadList)
    {
        if (NextNode == null || DoNotUnloadThese.Contains(NextNode))
        {
            return;
        }
        UnloadList.Add(NextNode);
        if (NextNode.PreloadsInstantly())
        {
            NextNode.GetUnloadChildren(DoNotUnloadThese, UnloadList);
        }
    }

    public virtual int GetNumberofChildrenToPreload(bool bFlagsFixed)
    {
        if (NextNode == null)
        {
            return 0;
        }
        return 1;
    }

    public virtual ConversationNode[] GetChildNodesToPreload(bool bFlagsFixed)
    {
        if (NextNode == null)
        {
            return new ConversationNode[0];
        }
        return new ConversationNode[] { NextNode };
    }

    public virtual void ForceUnloadChildren()
    {
        if (NextNode != null)
        {
            NextNode.ForceUnload();
        }
    }

    /// <summary>
    /// Unloads a preloaded node at once, final unload included, then its children. A node that is
    /// not preloaded is left alone, which also ends the walk at a loop in the chain.
    /// </summary>
    public void ForceUnload()
    {
        if (!bPreloaded)
        {
            return;
        }
        Unload();
        UnloadFinal();
        bPreloaded = false;
        ForceUnloadChildren();
    }

    public void SetPreloaded()
    {
        bPreloaded = true;
    }
}
