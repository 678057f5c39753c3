/*
 * Stops a named level sound effect as a conversation step. Preload looks the source up and reports
 * completion at once, and Begin stops it, after which the node can finish instantly.
 */
using UnityEngine;

public class StopSoundNode : ConversationNode
{	
	public string SoundName;
	public AudioSource Source;
	
	public StopSoundNode(float De, string N)
	{
		Delay = De;
		SoundName = N;
	}
	
	public override void SetNextNode(ConversationNode N)
	{
		NextNode = N;
	}	
	
	public override ConversationNode GetNextNode()
	{
		return NextNode;
	}	
	
	public override bool IsFinishedPreloading()
	{
		return true;
	}	
	
	public override void Unload()
	{
		Source = null;
		bPreloaded = false;
	}
	
	protected override void Preload(PublicConstants.FixedFlagsCallback PreloadingCompletes, bool bFF)
	{
		// A missing source is only logged, and Begin still passes it to StopEffect.
		Source = AudioManager.GetInstance().GetLevelEffect(SoundName);		
		if(Source == null)
		{
			Debug.LogError("Failed to load required Sound:" + SoundName);
		}
		PreloadingCompletes(bFF);
	}	
	
	public override bool Update()
	{
		return false;
	}	
	
	public override bool CanFinishInstantly()
	{
		return true;
	}	
	
	public override void Finish()	
	{		
	}
	
	public override void Begin()
	{
		fTime = 0;		
		AudioManager.GetInstance().StopEffect(Source);
	}
}
