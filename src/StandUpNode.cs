using UnityEngine;

/// <summary>
/// Stands a character up and walks it to a named point during a conversation. Preload finds the
/// character and the point and streams or reuses the stand clip. Begin freezes the stand clip and
/// aims the target rotation along the line from the start to the point. Each Update advances the
/// clip by hand, turns the character during the stand clip, slides the position over stand plus
/// walk time and swaps to the walk clip when the stand clip ends. Finish installs the new idle.
/// </summary>
public class StandUpNode : ConversationNode
{	
	public PublicConstants.Character Char;
	public Character MyCharacter;
	public string StandUpAnim;
	public string StandPositionName;
	public string NewIdleAnim;
	public bool bPlayIdle;
	public string SoundEffectName;
	public float Volume;
	public float SoundTriggerTime;
	
	protected AnimationClip StandUpClip;	
	protected CharacterAnimationController AnimController;	
	protected string NameOnly;
	protected Transform StandPosition;
	protected Vector3 StartPos;
	protected Quaternion StartRot;
	protected Vector3 TargetPos;
	protected Quaternion TargetRot;
	protected float WalkLength;	
	protected bool PlayingWalk;
  protected float CurrentTime;
  protected bool bMaxTimeSet;
  protected float MaxTime;
  protected float StandUpTime;	
  protected AudioSource Source;	
	protected bool bPlayedSource;
	protected bool bFlagsFixed;
	protected PublicConstants.FixedFlagsCallback OnPreloadComplete;
	
	/// <summary>
	/// By position, the third argument is the stand animation, the fourth the new idle and the
	/// fifth the stand point name.
	/// </summary>
	public StandUpNode(float De, PublicConstants.Character C, string SUA,string NIA, string SPN, bool bI, string SEN, float V, float TT)
	{
		Char = C;
		Delay = De;
		StandUpAnim = SUA;
		NewIdleAnim = NIA;
		StandPositionName = SPN;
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
	/// Removes the clip only when this node streamed it.
	/// </summary>
	public override void Unload()
	{
		AnimationState State = MyCharacter.animation[NameOnly];
		if(State != null && StandUpClip != null)
		{
			MyCharacter.animation.RemoveClip(State.clip);
		}
		StandUpClip = null;
		MyCharacter = null;
		bPreloaded = false;
		Source = null;
	}	
	
	public override bool PreloadsInstantly()
	{
		return true;
	}
	
	/// <summary>
	/// Appends "_1" to a streamed clip's name until it is unused on the character, e.g. "Stand"
	/// becomes "Stand_1". Null adds nothing, but the node is still marked preloaded and the
	/// callback runs.
	/// </summary>
	public void AnimStreamingFinished(AnimationClip C)
	{
		StandUpClip = C;		
		
		while(C != null && MyCharacter.animation[NameOnly] != null)
		{
			NameOnly += "_1";
		}
		
		if(C != null)
		{
			MyCharacter.animation.AddClip(StandUpClip, NameOnly);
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
		StandPosition = PointManager.GetInstance().FindPoint(StandPositionName);			
		WalkLength = MyCharacter.GetAnimationLength(MyCharacter.GetWalkAnimationName());
		
		
		// A name without "/" is a state the character already holds: nothing is streamed or added,
		// and the node still reports itself preloaded.
		if(StandUpAnim != string.Empty)
		{
			if(StandUpAnim.Contains("/"))
			{
				NameOnly = GetNameOfAnimation(StandUpAnim);	
				StreamManager.GetInstance().StreamAnimation(StandUpAnim, AnimStreamingFinished);
			}
			else
			{
				NameOnly = StandUpAnim;
				AnimStreamingFinished(null);
			}
		}
		else
		{
			AnimStreamingFinished(null);
		}
		
		// A missing sound is only logged, and Update never plays a null Source.
		if(SoundEffectName != string.Empty)
		{			
			Source = AudioManager.GetInstance().GetLevelEffect(SoundEffectName);		
			if(Source == null)
			{
				Debug.LogError("Failed to load required Sound:" + SoundEffectName + ":");
			}
		}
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
    	MaxTime = 0;
		StandUpTime = 0;
    	CurrentTime = 0;
		bStarted = true;
		bMaxTimeSet = false;
		bPlayedSource = false;
		PlayingWalk = false;
		// The speed is zero because UpdateAnimation advances the clip by hand each frame.
		AnimController = MyCharacter.PlayAnimation(NameOnly, 0.25f, 1.0f, WrapMode.ClampForever);			
		AnimController.SetSpeed(0.0f);
		
		StartPos = MyCharacter.transform.position;
		StartRot = MyCharacter.transform.rotation;		
		// The target rotation faces along the start-to-point direction, so the character turns
		// toward where it will walk. The point's own rotation is not used.
		Vector3 Distance = StandPosition.position - StartPos;		
		TargetPos = StandPosition.position;
		TargetRot = Quaternion.LookRotation(Distance);	
	}
	
	public override bool Update()
	{
		float DT = Time.deltaTime;
		CurrentTime += DT;
		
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
			// Read from the controller on the first frame, since Begin is playing the stand clip.
			MaxTime = AnimController.GetLength() + WalkLength;
			StandUpTime = AnimController.GetLength();
		}	
		// Example: a 2 s stand and a 1 s walk give MaxTime 3. At 1 s the position is a third of
		// the way and the turn is half done, and the turn ends when the stand clip does.
		float Percent = CurrentTime / MaxTime;
		float TurnPercent = CurrentTime / StandUpTime;
		
		if(CurrentTime > StandUpTime)
		{
			TurnPercent = 1.0f;
		}
		
	    if(CurrentTime > MaxTime)
	    {
			Percent = 1.0f;
	    }
		
		// !PlayingWalk limits the swap to the walk clip, from time zero, to once per Begin.
		if(AnimController.GetTime() >= AnimController.GetLength() && !PlayingWalk)
		{						
			PlayingWalk = true;
			AnimController = MyCharacter.PlayAnimation(MyCharacter.GetWalkAnimationName(), 0.25f, 1.0f, WrapMode.ClampForever);			
			AnimController.SetSpeed(0.0f);
			AnimController.SetTime(0.0f);
		}
		
		MyCharacter.transform.position = Vector3.Lerp(StartPos, TargetPos, Percent);
		MyCharacter.transform.rotation = Quaternion.Slerp(StartRot, TargetRot, TurnPercent);
		
		// Ends once stand plus walk time has passed.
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
