/*
 * Branches a conversation on whether one sub-task of an episode task is Active in the current save
 * data. Preload turns the stored names into enum values, Begin reads the state, and GetNextNode
 * returns TrueNode or FalseNode accordingly. Before flags are fixed both branches are preloaded.
 * Once they are fixed, the state is read at that point and only the chosen branch is preloaded,
 * which sets Result ahead of Begin.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubTaskActiveNode : ConversationNode {
    public string TaskName;
    public PublicConstants.EpisodeTask Task;
    public string SubTaskName;
    public PublicConstants.EpisodeSubTask SubTask;
    public ConversationNode TrueNode;
    public ConversationNode FalseNode;
    protected bool bTrueNodePreloaded;
    protected bool bFalseNodePreloaded;
    protected bool Result;

    public SubTaskActiveNode(float D, string TN, string STN) {
    Delay = D;
    TaskName = TN;
    SubTaskName = STN;
    }

    /// <summary>
    /// Ignored, because the next node comes from the two branches set by SetTrueFalseNodes.
    /// </summary>
    public override void SetNextNode(ConversationNode N) {}
    public void SetTrueFalseNodes(ConversationNode T, ConversationNode F) {
    TrueNode = T;
    FalseNode = F;
    }
    public override void GetProtectedChildNodeList(List<ConversationNode> L) {
    // Branches are protected only when this node reports that it preloads instantly.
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
    // If either branch is protected, neither is queued. Otherwise both are, and each branch that
    // preloads instantly adds its own children too.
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
    Result = (SaveGameManager.GetInstance().GetCurrentData().GetSubTaskState(Task, SubTask) == PublicConstants.TaskState.Active);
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
    /// Matches GetChildNodesToPreload: two branches before flags are fixed, one after.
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
        Result = SaveGameManager.GetInstance().GetCurrentData().GetSubTaskState(Task, SubTask) == PublicConstants.TaskState.Active;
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

    /// <summary>
    /// Result comes from the last state read, so Begin or a fixed-flag preload must run before
    /// this.
    /// </summary>
    public override ConversationNode GetNextNode() {
    if(Result) {
        return TrueNode;
    }
    return FalseNode;
    }
}
