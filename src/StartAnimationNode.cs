/*
 * Starts an animation on a character and lets the conversation move on at once. Preload streams
 * the clip and adds it under a free name, or uses a state the character already has. Begin plays
 * it with the configured blend, wrap mode and speed. Update ends the node immediately and Finish
 * does nothing, so nothing here stops the clip, and the streamed clip is removed only by
 * UnloadFinal.
 */
using UnityEngine;
using System;

public class StartAnimationNode : ConversationNode
{	
	public PublicConstants.Character Char;
	public Character MyCharacter;
	public string Anim;
	public float AnimSpeed;
	public WrapMode AnimWrapMode;
	public float AnimBlendTime;
	
	protected string NameOnly;
	protected AnimationClip AnimClip;	
	protected CharacterAnimationController AnimController;	
	protected AnimationState AnimState;
	protected bool bFlagsFixed;
	protected PublicConstants.FixedFlagsCallback OnPreloadComplete;
	
	public override void SetNextNode(ConversationNode N)
	{
		NextNode = N;
	}	
	
	/// <summary>
	/// Guarded by MyCharacter, so a second call does nothing. A clip is removed only if this node
	/// streamed it.
	/// </summary>
	public void FinishUnloading()
	{
		if(MyCharacter != null)
		{
			AnimationState State = MyCharacter.animation[NameOnly];
			if(State != null && AnimClip != null)
			{
				MyCharacter.animation.RemoveClip(State.clip);
			}
			MyCharacter = null;
			AnimClip = null;
			
			bPreloaded = false;
		}
	}
	
	public override void UnloadFinal()
	{
		FinishUnloading();
	}

	/// <summary>
	/// This is empty, so the clip stays on the character across ordinary unloads until UnloadFinal.
	/// </summary>
	public override void Unload() {}
	
	public void AnimStreamingFinished(AnimationClip C)
	{
		AnimClip = C;		
		
		// Appends "_1" until the name is free, e.g. "Wave" becomes "Wave_1".
		while(C != null && MyCharacter.animation[NameOnly] != null)
		{
			NameOnly += "_1";
		}
		
		if(C != null)
		{
			MyCharacter.animation.AddClip(AnimClip, NameOnly);
		}
		SetPreloaded();
		if(OnPreloadComplete != null)
		{
			OnPreloadComplete(bFlagsFixed);
		}
	}
	
	protected override void Preload(PublicConstants.FixedFlagsCallback PreloadingCompletes, bool bFF)
	{		
		bFlagsFixed = bFF;
		OnPreloadComplete = PreloadingCompletes;
		MyCharacter = CharacterManager.GetInstance().GetCharacter(Char);		
		
		if(Anim != string.Empty)
		{
			if(Anim.Contains("/"))
			{
				NameOnly = GetNameOfAnimation(Anim);	
				StreamManager.GetInstance().StreamAnimation(Anim, AnimStreamingFinished);
			}
			else
			{
				NameOnly = Anim;
				AnimStreamingFinished(null);
			}
		}
		else
		{
			AnimStreamingFinished(null);
		}
	}
	
	/// <summary>
	/// Keeps the last two path segments, e.g. "A/B/C" gives "B/C". A path with no slash has one
	/// segment, so indexing Split.Length - 2 throws.
	/// </summary>
	string GetFullNameOfAnimation(string FullPath)
	{
		string[] Split = FullPath.Split('/');
		return Split[Split.Length - 2] + "/" + Split[Split.Length - 1];
	}
	
	string GetNameOfAnimation(string FullPath)
	{		
		int LastSlash = FullPath.LastIndexOf("/");
		return FullPath.Substring(LastSlash + 1, FullPath.Length - (LastSlash + 1));
	}	

	public override bool IsFinishedPreloading()
	{
		return true;
	}
	
	public override void Begin()
	{
		fTime = 0;
		bStarted = true;
		AnimController = MyCharacter.PlayAnimation(NameOnly, AnimBlendTime, 1.0f, AnimWrapMode);	
		AnimController.SetSpeed(AnimSpeed);		
		AnimController.SetTime(0.0f);
	}
	
	public override bool Update()
	{
		return false;
	}
	
	void SyncAnimationAndAudio()
	{
	}

	public override void Finish()	
	{	
	}	
	
	public override ConversationNode GetNextNode()
	{
		return NextNode;
	}
}
