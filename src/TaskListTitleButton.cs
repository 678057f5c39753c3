/*
 * Wraps a MenuButton as a task title whose two background sprites animate with iTween: on hover
 * they grow in from zero and rock in opposite directions, on exit they shrink to zero and are then
 * hidden, and while selected they stay at full size and still. Awake records the backgrounds'
 * starting rotations and scales, builds the tween settings and sets bWoken, which Enter and Exit
 * need before they do anything. SetClickedCallback stores the owner's callback and routes the
 * button's click, enter and exit events here; Click and ControllerClick forward to that callback
 * with the input type.
 */
using UnityEngine;
using System.Collections;

public class TaskListTitleButton : MenuWidget
{
    public MenuButton Button;
    public UISprite Background1;
    public UISprite Background2;
    
    /// <summary>
    /// Supplied by SetClickedCallback and called by Click and ControllerClick with the kind of
    /// input that pressed the title.
    /// </summary>
    protected PublicConstants.ControlTypeCallback Callback;
    
    protected Hashtable Spin1Hashtable;
    protected Hashtable Spin2Hashtable;
    
    protected Hashtable ScaleUpHashtable;
    protected Hashtable ScaleDownHashtable;
    
    /// <summary>
    /// Captured in Awake so Exit can undo the spin and Enter can restore full size after a shrink
    /// to zero.
    /// </summary>
    protected Vector3 OriginalBGRotation1;
    protected Vector3 OriginalBGRotation2;
    
    protected Vector3 OriginalBGScale1;
    protected Vector3 OriginalBGScale2;
    
    /// <summary>
    /// Enter and Exit do nothing until Awake has captured the original transforms and built the
    /// tween settings they use.
    /// </summary>
    private bool bWoken = false;
    
    private bool bSelected;
    
    public void Awake()
    {
        
        OriginalBGRotation1 = Background1.transform.localEulerAngles;
        OriginalBGRotation2 = Background2.transform.localEulerAngles;
        
        OriginalBGScale1 = Background1.transform.localScale;
        OriginalBGScale2 = Background2.transform.localScale;
        
        CreateHashtables();
        
        bWoken = true;
        // Running Exit at the end of Awake starts the shrink-out, so an unselected title begins
        // with its backgrounds hidden.
        Exit();
    }
    
    public void SetSelected(bool bS)
    {
        SetSelected(bS,false);
    }
    
    /// <summary>
    /// Selecting shows both backgrounds at their original scale with zero rotation and no running
    /// tween; deselecting runs Exit, which, with bSelected now false, shrinks them away.
    /// </summary>
    public void SetSelected(bool bS, bool InitialSetup)
    {
        bSelected = bS;
        if (bSelected)
        {
            NGUITools.SetActive(Background1.gameObject,true);
            NGUITools.SetActive(Background2.gameObject,true);
            
            Background1.transform.localScale = OriginalBGScale1;
            Background1.transform.localRotation = Quaternion.identity;
            
            Background2.transform.localScale = OriginalBGScale2;
            Background2.transform.localRotation = Quaternion.identity;
            
            // Stopping the tweens keeps a running spin or scale from overwriting the values just
            // set.
            iTween.Stop(Background1.gameObject);
            iTween.Stop(Background2.gameObject);
            
        }
        else
        {
            
            Exit();
        }
    }
    
    private void CreateHashtables()
    {
        Spin1Hashtable = new Hashtable();
        // iTween's RotateBy treats the amount as turns, so 0.028 is about 10 degrees about z,
        // ping-ponged every 0.25 seconds; the two backgrounds use opposite signs and so rock
        // against each other.
        Spin1Hashtable.Add("amount",new Vector3(0f, 0f, -0.028f));
        Spin1Hashtable.Add("time", 0.25f);
        Spin1Hashtable.Add("easetype", iTween.EaseType.easeInOutCirc);
        Spin1Hashtable.Add("looptype", iTween.LoopType.pingPong);
        
        Spin2Hashtable = new Hashtable();
        Spin2Hashtable.Add("amount",new Vector3(0f, 0f, 0.028f));
        Spin2Hashtable.Add("time",0.25f);
        Spin2Hashtable.Add("easetype", iTween.EaseType.easeInOutCirc);
        Spin2Hashtable.Add("looptype", iTween.LoopType.pingPong);
        
        ScaleUpHashtable = new Hashtable();
        // Used with ScaleFrom: the background jumps to zero and grows back to the scale it had,
        // which Enter sets to the original first.
        ScaleUpHashtable.Add("scale",Vector3.zero);
        ScaleUpHashtable.Add("time",0.25f);
        ScaleUpHashtable.Add("easetype", iTween.EaseType.easeOutCirc);
        ScaleUpHashtable.Add("looptype", iTween.LoopType.none);
        
        ScaleDownHashtable = new Hashtable();
        ScaleDownHashtable.Add("scale",Vector3.zero);
        ScaleDownHashtable.Add("time",0.25f);
        ScaleDownHashtable.Add("easetype", iTween.EaseType.easeInCirc);
        ScaleDownHashtable.Add("looptype", iTween.LoopType.none);
        // The completion message goes to this title's object, not to the backgrounds being scaled,
        // so HideBackgrounds here runs once the shrink ends.
        ScaleDownHashtable.Add("oncomplete", "HideBackgrounds");
        ScaleDownHashtable.Add("oncompletetarget", gameObject);
    
    }
    
    /// <summary>
    /// The callback is stored before the button's events are routed to this widget; the final Exit
    /// resets the backgrounds for the new owner.
    /// </summary>
    public void SetClickedCallback(PublicConstants.ControlTypeCallback CB)
    {
        Callback = CB;
        Button.SetClickedCallback(Click);
        Button.SetEnterCallback(Enter);
        Button.SetExitCallback(Exit);
        
        Exit();
    }
    
    public override void SetBackground(bool b)
    {
        NGUITools.SetActiveSelf(Background1.gameObject,b);
        NGUITools.SetActiveSelf(Background2.gameObject,b);
    }
    
    public void SetCaption(string C)
    {
        Button.SetCaption(C);
    }
    
    /// <summary>
    /// Shows the title and its button with the backgrounds off, then Exit resets rotations and
    /// starts the shrink for an unselected title.
    /// </summary>
    public override void Enable()
    {
        NGUITools.SetActiveSelf(gameObject,true);
        
        NGUITools.SetActiveSelf(Button.gameObject,true);
        NGUITools.SetActiveSelf(Background1.gameObject,false);
        NGUITools.SetActiveSelf(Background2.gameObject,false);
        
        if (Background1!=null && Background2!=null)
        {
            Exit();
        }
    }
    
    public override void Disable()
    {
        NGUITools.SetActiveSelf(gameObject,false);
        
        NGUITools.SetActiveSelf(Button.gameObject,false);
        NGUITools.SetActiveSelf(Background1.gameObject,false);
        NGUITools.SetActiveSelf(Background2.gameObject,false);
    }
    
    /// <summary>
    /// An unselected title shows both backgrounds at full scale, starts the opposite spins and
    /// grows them in from zero; a selected title is left still.
    /// </summary>
    void Enter()
    {
        if (!bWoken)
            return;
            
        if (!bSelected)
        {
            NGUITools.SetActive(Background1.gameObject,true);
            NGUITools.SetActive(Background2.gameObject,true);
            
            Background1.transform.localScale = OriginalBGScale1;
            Background2.transform.localScale = OriginalBGScale2;
        
            iTween.RotateBy(Background1.gameObject,Spin1Hashtable);
            iTween.RotateBy(Background2.gameObject,Spin2Hashtable);
        
            iTween.ScaleFrom(Background1.gameObject,ScaleUpHashtable);
            iTween.ScaleFrom(Background2.gameObject,ScaleUpHashtable);
        }
    }
    
    /// <summary>
    /// For an unselected title, restores the recorded rotations, stops any spin or grow and shrinks
    /// both backgrounds to zero; HideBackgrounds then switches them off. A selected title is left
    /// as is.
    /// </summary>
    public void Exit()
    {
        if (!bWoken)
            return;
        
        if (!bSelected)
        {
            Background1.transform.localEulerAngles = OriginalBGRotation1;
            Background2.transform.localEulerAngles = OriginalBGRotation2;
            
            iTween.Stop(Background1.gameObject);
            iTween.Stop(Background2.gameObject);
            
            iTween.ScaleTo(Background1.gameObject,ScaleDownHashtable);
            iTween.ScaleTo(Background2.gameObject,ScaleDownHashtable);
        }
    }
    
    /// <summary>
    /// Called by iTween through the shrink's completion message, after which both backgrounds and
    /// their children are inactive.
    /// </summary>
    void HideBackgrounds()
    {
        NGUITools.SetActive(Background1.gameObject,false);
        NGUITools.SetActive(Background2.gameObject,false);
    }
    
    public override void Click()
    {
        this.Callback(MainMenuSettings.LastInputType.Mouse);
    }
    
    /// <summary>
    /// Passes the controller input type so the owner can tell it from a mouse click.
    /// </summary>
    public override void ControllerClick()
    {
        this.Callback(MainMenuSettings.LastInputType.Controller);
    }
}
