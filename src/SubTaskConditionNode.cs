/*
 * Tests a sub-task's saved state against TestState as a condition check. IsValid reads the current
 * save data on each call and stores the state in Result. The node has no lifecycle work or
 * successor: preload completes at once and GetNextNode returns null.
 */
using UnityEngine;

public class SubTaskConditionNode : BaseConditionNode
{		
	public string TaskName;
	public string SubTaskName;
	public PublicConstants.EpisodeTask Task;
    public PublicConstants.EpisodeSubTask SubTask;
	public PublicConstants.TaskState TestState;
	
	protected PublicConstants.TaskState Result;
	
	public override bool IsValid()
	{
		Result = SaveGameManager.GetInstance().GetCurrentData().GetSubTaskState(Task, SubTask);
		return TestState == Result;
	}
	
	public override bool IsFinishedPreloading()
	{
		return true;
	}	
	
	public override void Unload()
	{
		bPreloaded = false;
	}
	
	protected override void Preload(PublicConstants.FixedFlagsCallback PreloadingCompletes, bool bFF)
	{
		PreloadingCompletes(bFF);
	}	
	
	public override void Begin()
	{		
	}
	
	public override bool Update()
	{
		return false;
	}
	
	public override void Finish()	
	{			
	}	
	
	public override void SetNextNode(ConversationNode N)
	{
	}	
	
	public override ConversationNode GetNextNode()
	{
		return null;
	}
}
