/*
 * Branches a conversation on whether one sub-task is Complete in the current save data. Preload
 * turns TaskName and SubTaskName into enum values. Begin reads the state, and GetNextNode returns
 * TrueNode when it is Complete and FalseNode for any other state. Before flags are fixed both
 * branches are preloaded, and once they are fixed only the branch chosen by the state read at that
 * point is.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubTaskResolvedNode : ConversationNode {
    public string TaskName;
    public PublicConstants.EpisodeTask Task;
    public string SubTaskName;
    public PublicConstants.EpisodeSubTask SubTask;
    public ConversationNode TrueNode;
    public ConversationNode FalseNode;
    protected bool bTrueNodePreloaded;
    protected bool bFalseNodePreloaded;
    protected bool Result;

    /// <summary>
    /// Ignored, because SetTrueFalseNodes provides the successors.
    /// </summary>
    public override void SetNextNode(ConversationNode N) {}
    public void SetTrueFalseNodes(ConversationNode T, ConversationNode F) {
    TrueNode = T;
    FalseNode = F;
    }
    public override void GetProtectedChildNodeList(List<ConversationNode> L) {
    // Recurses into the branches only when this node reports instant preloading.
    if(PreloadsInstantly()) {
        if(TrueNode != null) {
        TrueNode.GetProtectedNodeList(L);
        }
        if(FalseNode != null) {
        FalseNode.GetProtectedNodeList(L);
        }
    }
    }
    public override void GetUnloadChildren(List<ConversationNode> DoNotUnloadThese, List<ConversationNode> UnloadList) {
    // Both branches stay off the unload list if either is protected. Otherwise both go on,
    // together with the children of any branch that preloads instantly.
    if(DoNotUnloadThese.Contains(TrueNode)) {
        return;
    }
    if(DoNotUnloadThese.Contains(FalseNode)) {
        return;
    }
    UnloadList.Add(TrueNode);
    if(TrueNode.PreloadsInstantly()) {
        TrueNode.GetUnloadChildren(DoNotUnloadThese, UnloadList);
    }
    UnloadList.Add(FalseNode);
    if(FalseNode.PreloadsInstantly()) {
        FalseNode.GetUnloadChildren(DoNotUnloadThese, UnloadList);
    }
    }
    public override void Unload() {
    bPreloaded = false;
    }
    protected override void Preload(PublicConstants.FixedFlagsCallback PreloadingCompletes, bool bFF) {
    Task = PublicConstants.GetEpisodeTask(TaskName);
    SubTask = PublicConstants.GetEpisodeSubTask(SubTaskName);
    PreloadingCompletes(bFF);
    }
    public override void Begin() {
    Result = (SaveGameManager.GetInstance().GetCurrentData().GetSubTaskState(Task, SubTask) == PublicConstants.TaskState.Complete);
    }

    public override bool CanFinishInstantly() {
    return true;
    }

    public override bool IsFinishedPreloading() {
    return true;
    }

    public override void Finish() {
    }

    public override bool Update() {
    return false;
    }

    /// <summary>
    /// These counts must match the arrays returned by GetChildNodesToPreload.
    /// </summary>
    public override int GetNumberofChildrenToPreload(bool bFlagsFixed) {
    if(!bFlagsFixed) {
        return 2;
    }
    else {
        return 1;
    }
    }

    public override ConversationNode[] GetChildNodesToPreload(bool bFlagsFixed) {
    if(!bFlagsFixed) {
        return new ConversationNode[] {TrueNode, FalseNode};
    }
    else {
        // Sets Result here too, so GetNextNode has a value even before Begin reads the state
        // again.
        Result = SaveGameManager.GetInstance().GetCurrentData().GetSubTaskState(Task, SubTask) == PublicConstants.TaskState.Complete;
        if(Result) {
        return new ConversationNode[] {TrueNode};
        }
        return new ConversationNode[] {FalseNode};
    }
    }
    public override void ForceUnloadChildren() {
    if(TrueNode != null) {
        TrueNode.ForceUnload();
    }
    if(FalseNode != null) {
        FalseNode.ForceUnload();
    }
    }

    public override ConversationNode GetNextNode() {
    if(Result) {
        return TrueNode;
    }
    return FalseNode;
    }
}
