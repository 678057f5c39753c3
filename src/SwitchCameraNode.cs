/*
 * Switches the active camera as a conversation step. Preload looks up the camera by CameraName and
 * completes at once, Begin makes it current, and the node can finish instantly without updates.
 */
using UnityEngine;

public class SwitchCameraNode : ConversationNode
{	
	public string CameraName;
	protected GameCamera Cam;
	
	
	public override void SetNextNode(ConversationNode N)
	{
		NextNode = N;
	}	
	
	public override void Unload()
	{
		Cam = null;
		bPreloaded = false;
	}
	
	protected override void Preload(PublicConstants.FixedFlagsCallback PreloadingCompletes, bool bFF)
	{					
		Cam = CameraManager.GetInstance().GetCamera(CameraName);
		PreloadingCompletes(bFF);
	}	
	
	public override void Begin()
	{
		CameraManager.GetInstance().SetCurrentCamera(Cam);
	}
	
	public override bool CanFinishInstantly()
	{
		return true;
	}	
	
	public override bool IsFinishedPreloading()
	{
		return true;
	}	
	
	public override void Finish()	
	{
	}
	
	public override bool Update()
	{
		return false;
	}
	
	public override ConversationNode GetNextNode()
	{
		return NextNode;
	}
}
