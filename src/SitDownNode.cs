/*
 * Walks a character onto a named point and seats it during a conversation. Preload finds the
 * character and the point, reads the walk clip's length, and either streams the sit clip or uses
 * one the character already has. Begin records the start and target poses and freezes the walk
 * clip. Each Update advances the clip by hand, slides the position over walk plus sit time and
 * turns only during the walk, swapping to the sit clip when the walk clip ends. Finish installs
 * the new idle.
 */
using UnityEngine;

public class SitDownNode : ConversationNode
{	
	public PublicConstants.Character Char;
	public Character MyCharacter;
	public string SitDownAnim;
	public string SitPositionName;
	public string NewIdleAnim;
	public bool bPlayIdle;
	public string SoundEffectName;
	public float Volume;
	public float SoundTriggerTime;
	
	protected AnimationClip SitDownClip;	
	protected CharacterAnimationController AnimController;	
	protected string NameOnly;
	protected Transform SitPosition;
	protected Vector3 StartPos;
	protected Quaternion StartRot;
	protected Vector3 TargetPos;
	protected Quaternion TargetRot;
	protected float WalkLength;	
	protected bool PlayingWalk;
  protected float CurrentTime;
  protected bool bMaxTimeSet;
  protected float MaxTime;
  protected float SitDownTime;
  protected AudioSource Source;	
	protected bool bPlayedSource;	
	protected bool bFlagsFixed;
	protected PublicConstants.FixedFlagsCallback OnPreloadComplete;
	
	/// <summary>
	/// By position, the third argument is the sit animation, the fourth the new idle and the fifth
	/// the sit point name.
	/// </summary>
	public SitDownNode(float De, PublicConstants.Character C, string SUA,string NIA, string SPN, bool bI, string SEN, float V, float TT)
	{
		Char = C;
		Delay = De;
		SitDownAnim = SUA;
		NewIdleAnim = NIA;
		SitPositionName = SPN;
		bPlayIdle = bI;
		SoundEffectName = SEN;
		Volume = V;
		SoundTriggerTime = TT;		
	}
	
	public override void SetNextNode(ConversationNode N)
	{
		NextNode = N;
	}	
	
	/// <summary>
	/// The clip is removed only when this node streamed it (SitDownClip set), so a clip the
	/// character already owned stays.
	/// </summary>
	public override void Unload()
	{
		AnimationState State = MyCharacter.animation[NameOnly];
		if(State != null && SitDownClip != null)
		{
			MyCharacter.animation.RemoveClip(State.clip);
		}
		SitDownClip = null;
		MyCharacter = null;
		bPreloaded = false;
		Source = null;
	}

	public override bool PreloadsInstantly()
	{
		return true;
	}	
	
	/// <summary>
	/// A streamed clip gets a free name by appending "_1" until nothing clashes, e.g. "Sit" becomes
	/// "Sit_1", so an existing state is not replaced. With null nothing is added, yet the node is
	/// still marked preloaded and the callback runs.
	/// </summary>
	public void AnimStreamingFinished(AnimationClip C)
	{
		SitDownClip = C;		
		
		while(C != null && MyCharacter.animation[NameOnly] != null)
		{
			NameOnly += "_1";
		}
		
		if(C != null)
		{
			MyCharacter.animation.AddClip(SitDownClip, NameOnly);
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
		SitPosition = PointManager.GetInstance().FindPoint(SitPositionName);			
		WalkLength = MyCharacter.GetAnimationLength(MyCharacter.GetWalkAnimationName());
		
		// A name without "/" is a state the character already holds: nothing is streamed or added,
		// and the node still reports itself preloaded.
		if(SitDownAnim != string.Empty)
		{
			if(SitDownAnim.Contains("/"))
			{
				NameOnly = GetNameOfAnimation(SitDownAnim);	
				StreamManager.GetInstance().StreamAnimation(SitDownAnim, AnimStreamingFinished);
			}
			else
			{
				NameOnly = SitDownAnim;
				AnimStreamingFinished(null);
			}
		}
		else
		{
			AnimStreamingFinished(null);
		}
		
		if(SoundEffectName != string.Empty)
		{			
			Source = AudioManager.GetInstance().GetLevelEffect(SoundEffectName);		
			if(Source == null)
			{
				Debug.LogError("Failed to load required Sound:" + SoundEffectName + ":");
			}
		}
	}
	
	/// <summary>
	/// Takes the text after the last slash, e.g. "Anims/Sit" gives "Sit".
	/// </summary>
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
    	// Zeroed here and fixed on the first update, from the sit clip's length that the
    	// character gives and the walk length read at preload.
    	MaxTime = 0;
		SitDownTime = 0;
    	CurrentTime = 0;
		bStarted = true;
		bMaxTimeSet = false;
		bPlayedSource = false;
		PlayingWalk = true;
		// The speed is zero because UpdateAnimation advances the clip by hand, which keeps pose
		// and movement on one clock.
		AnimController = MyCharacter.PlayAnimation(MyCharacter.GetWalkAnimationName(), 0.25f, 1.0f, WrapMode.ClampForever);	
		AnimController.SetSpeed(0.0f);		
		
		StartPos = MyCharacter.transform.position;
		StartRot = MyCharacter.transform.rotation;		
		TargetPos = SitPosition.position;
		TargetRot = SitPosition.rotation;
	}
	
	public override bool Update()
	{
		float DT = Time.deltaTime;
		CurrentTime += DT;
		
		// Plays once per Begin, on the first frame CurrentTime passes SoundTriggerTime.
		if(Source != null && !bPlayedSource && CurrentTime > SoundTriggerTime)
		{
			bPlayedSource = true;
			AudioManager.GetInstance().PlayEffect(Source, Volume);
		}
		
		return UpdateAnimation(DT);		
	}
	
	bool UpdateAnimation(float DT)
	{	
		AnimController.AdvanceTime(DT, false);
		if(!bMaxTimeSet)
		{
			bMaxTimeSet = true;
			MaxTime = MyCharacter.GetAnimationLength(NameOnly) + WalkLength;
			SitDownTime = MyCharacter.GetAnimationLength(NameOnly);
		}	
		// Example: a 1 s walk and a 2 s sit give MaxTime 3. At 0.5 s the position is 0.5/3 of the
		// way and the turn is half done, so the turn ends with the walk while the position keeps
		// sliding during the sit.
		float Percent = CurrentTime / MaxTime;
		float TurnPercent = 1.0f;
		
		if(CurrentTime < MaxTime - SitDownTime)
		{
			TurnPercent = CurrentTime / (MaxTime - SitDownTime);
		}
		
	    if(CurrentTime > MaxTime)
	    {
			Percent = 1.0f;
	    }
		
		// PlayingWalk makes this swap to the sit clip, from time zero, happen only once.
		if(AnimController.GetTime() >= AnimController.GetLength() && PlayingWalk)
		{						
			PlayingWalk = false;
			AnimController = MyCharacter.PlayAnimation(NameOnly, 0.25f, 1.0f, WrapMode.ClampForever);			
			AnimController.SetSpeed(0.0f);
			AnimController.SetTime(0.0f);
		}
		
		MyCharacter.transform.position = Vector3.Lerp(StartPos, TargetPos, Percent);
		MyCharacter.transform.rotation = Quaternion.Slerp(StartRot, TargetRot, TurnPercent);
		
		// Returns true while the move is still running.
		return CurrentTime < MaxTime;
	}	
		
	public override void Finish()	
	{		
		MyCharacter.SetDefaultIdle(NewIdleAnim);
		
		if(bPlayIdle)
		{
			AnimController = MyCharacter.PlayAnimation(NewIdleAnim, 0.25f, 1.0f, WrapMode.Loop);	
			AnimController.SetSpeed(1.0f);	
		}
		
		MyCharacter.GetAgent().enabled = true;
	}	
	
	public override ConversationNode GetNextNode()
	{
		return NextNode;
	}
}
