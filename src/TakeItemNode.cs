/*
 * Plays a pick-up animation on a character and, at a set fraction of it, hides a scene object and
 * gives an item. Preload streams or reuses the clip, finds the object by name and resolves the
 * item type. Begin starts the clip frozen, and Update advances it by hand until it reaches its
 * length. Finish returns the character to the "Idle" clip.
 */
using UnityEngine;

public class TakeItemNode : ConversationNode
{
	public PublicConstants.Character Char;
	public Character MyCharacter;
	public string Anim;
	public string ObjectName;
	public string ItemName;
	public float TakeTime;
	
	protected string NameOnly;
	protected PublicConstants.ItemType Item;
	protected GameObject Obj;
	protected bool Taken;

	protected AnimationClip AnimClip;	
	protected CharacterAnimationController AnimController;
	protected bool bFlagsFixed;
	protected PublicConstants.FixedFlagsCallback OnPreloadComplete;
	
	public override void SetNextNode(ConversationNode N)
	{
		NextNode = N;
	}	
	
	/// <summary>
	/// A clip is removed only if this node streamed it.
	/// </summary>
	public override void Unload()
	{
		AnimationState State = MyCharacter.animation[NameOnly];
		if(State != null && AnimClip != null)
		{
			MyCharacter.animation.RemoveClip(State.clip);
		}
		AnimClip = null;
		MyCharacter = null;
		Obj = null;
		bPreloaded = false;
	}
	
	public override bool PreloadsInstantly()
	{
		return true;
	}

	public void AnimStreamingFinished(AnimationClip C)
	{
		AnimClip = C;		
		
		// Appends "_1" until the name is unused, e.g. "Take" becomes "Take_1".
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
		
		// When no clip is streamed, the preload callback above has already run before Obj and Item
		// are set.
		Obj = GameObject.Find(ObjectName);
		Item = PublicConstants.GetItem(ItemName);		
	}
	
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
		Taken = false;
		bStarted = true;
		// The speed is zero because SyncAnimationAndAudio advances the clip by Time.deltaTime each
		// frame.
		AnimController = MyCharacter.PlayAnimation(NameOnly, 0.25f, 1.0f, WrapMode.ClampForever);	
		AnimController.SetSpeed(0.0f);		
	}
	
	public override bool Update()
	{
		SyncAnimationAndAudio();
		if(AnimController != null)
		{
			// Returns true until the clip time reaches its length.
			return (AnimController.GetTime() < AnimController.GetLength());
		}
		
		return true;
	}
	
	void SyncAnimationAndAudio()
	{
		AnimController.AdvanceTime(Time.deltaTime, false);
		// TakeTime is a fraction of the clip: with 0.6 and a 2 s clip the pick-up fires at 1.2 s.
		// Taken limits it to once per Begin.
		if(!Taken && (AnimController.GetTime() / AnimController.GetLength()) >= TakeTime)
		{
			AudioManager.GetInstance().PlayPickUpEffect(0.5f);
			Taken = true;
			if(ObjectName != string.Empty)
			{
				Messenger<string>.Broadcast(MessengerMessageType.GameObjectDisabled, ObjectName);
				if(Obj != null)
				{
					// Hides the object through its renderer if it has one, and otherwise
					// deactivates the whole object.
					if(Obj.renderer != null)
					{
						Obj.renderer.enabled = false;
					}
					else
					{
						Obj.SetActive(false);	
					}				
				}
				else
				{
					Debug.LogWarning("Obj is Null!");
				}
			}
			
			// ItemType.None skips the inventory. Otherwise the panel gets the right hand bone's
			// position and the item is saved.
			if(Item != PublicConstants.ItemType.None)
			{
				InventoryPanel.GetInstance().TakeItem(Item, MyCharacter.GetRightHandBone().position);
				SaveGameManager.GetInstance().GetCurrentData().AddItemToInventory(Item);		
			}
		}
	}

	public override void Finish()	
	{	
		//Return character hands to normal
		AnimController = MyCharacter.PlayAnimation("Idle", 0.00f, 1.0f, WrapMode.Loop);	
		AnimController.SetSpeed(1.0f);			
	}	
	
	public override ConversationNode GetNextNode()
	{
		return NextNode;
	}
}
