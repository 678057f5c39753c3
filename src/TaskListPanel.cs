/*
 * Shows a pause-time panel listing the unfinished tasks from the current save data, one title
 * button per task with bullets and wrapped description labels beneath. Open pauses the game,
 * clones template widgets through PopulatePanel and selects the first task; only the first task's
 * description starts visible, and clicking another title hides the shown task's sprites and labels
 * and shows the new ones. Close destroys every clone and empties Items, so each Open rebuilds from
 * scratch. Messenger listeners close the panel when the root menu opens and fetch the click sound
 * once scene setup ends; a static Instance gives other code access.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskListPanel : MonoBehaviour
{
    public UISprite Background;
    public UILabel HeadingLabel;
    public UISprite DescriptionBullet;
    public UILabel DescriptionLabel;
    public TaskListTitleButton TitleButton;
    public RootMenuButton CloseButton;
    
    protected bool bOpen;
    
    /// <summary>
    /// One entry per unfinished task, in the order the task map yields its keys; an entry's index
    /// is the index its title button's callback reports.
    /// </summary>
    protected List<TaskListItem> Items;
    /// <summary>
    /// Index into Items of the task whose description is currently shown; PopulatePanel resets it
    /// to 0 to match the first task being the visible one.
    /// </summary>
    protected int CurrentTaskIndex = 0;
    
    protected AudioSource ClickSound;
    /// <summary>
    /// Set by the most recent Awake, so with two panels in a scene GetInstance returns the later
    /// one.
    /// </summary>
    protected static TaskListPanel Instance;
    void Awake()
    {
        CloseButton.SetClickedCallback(CloseButtonClicked);
        TitleButton.SetClickedCallback(TitleButtonClicked);
        Instance = this;
        
        // Items must exist before Close runs, because Close walks it; passing false hides the
        // widgets without broadcasting resume or close messages.
        Items = new List<TaskListItem>();
        Close(false);
    }
    
    void OnEnable()
    {
        // Each listener added here is removed in OnDisable with the same message type and handler,
        // so a disabled panel receives none of these messages.
        Messenger<bool>.AddListener(MessengerMessageType.OpeningRootMenu,OnGamePaused);
        Messenger<bool>.AddListener(MessengerMessageType.ClosingRootMenu,OnGameResume);
        Messenger<bool>.AddListener(MessengerMessageType.InitialSceneSetupEnd,OnSceneSetupEnd);
    }
    
    void OnDisable()
    {
        Messenger<bool>.RemoveListener(MessengerMessageType.OpeningRootMenu,OnGamePaused);
        Messenger<bool>.RemoveListener(MessengerMessageType.ClosingRootMenu,OnGameResume);
        Messenger<bool>.RemoveListener(MessengerMessageType.InitialSceneSetupEnd,OnSceneSetupEnd);
    }
    
    /// <summary>
    /// Plays nothing until OnSceneSetupEnd has looked up the sound, and nothing if that lookup
    /// found none.
    /// </summary>
    public void Click()
    {
        if (ClickSound!=null)
        {
            AudioManager.GetInstance().PlayEffect(ClickSound,0.5f);
        }
    }
    
    void OnSceneSetupEnd(bool b)
    {
        ClickSound = AudioManager.GetInstance().GetLevelEffect("Click");
    }
    
    /// <summary>
    /// Closes without Close's own broadcasts, so ResumeGame is not sent while the root menu is
    /// opening; TaskScreenCloses is still sent so listeners learn the panel is gone.
    /// </summary>
    void OnGamePaused(bool b)
    {
        if (bOpen == true)
        {
            Close(false);
            Messenger<bool>.Broadcast(MessengerMessageType.TaskScreenCloses,true);
        }
    }
    
    void OnGameResume(bool b)
    {
        if (bOpen == true)
        {
        }
    }
    
    /// <summary>
    /// Passing true makes Close broadcast ResumeGame and TaskScreenCloses.
    /// </summary>
    protected void CloseButtonClicked(MainMenuSettings.LastInputType L)
    {
        Click();
        Close(true);
    }
    
    protected void TitleButtonClicked(MainMenuSettings.LastInputType L)
    {
    }
    
    public static TaskListPanel GetInstance()
    {
        return Instance;
    }
    
    /// <summary>
    /// With b true the game is paused and the opening announced first. The templates are switched
    /// on before PopulatePanel clones them, so the clones start active; PopulatePanel hides the
    /// templates again once cloning is done.
    /// </summary>
    public void Open(bool b)
    {
        if (b)
        {
            Messenger<bool>.Broadcast(MessengerMessageType.PauseGame,true);
            Messenger<bool>.Broadcast(MessengerMessageType.TaskScreenOpens,true);
        }
        bOpen = true;
        
        NGUITools.SetActiveSelf(Background.gameObject,true);
        NGUITools.SetActiveSelf(HeadingLabel.gameObject,true);
        
        CloseButton.Enable();
        NGUITools.SetActiveSelf(DescriptionBullet.gameObject,true);
        NGUITools.SetActiveSelf(DescriptionLabel.gameObject,true);
        TitleButton.Enable();
        
        PopulatePanel();
        
        if (Items!=null && Items.Count>0)
        {
            // Marks the first title as selected so its backgrounds show, matching CurrentTaskIndex
            // 0 and the only description left visible.
            Items[0].Button.SetSelected(true,true);
        }
            
    }
    
    /// <summary>
    /// Clones the title, bullet and label templates for every unfinished task and unfinished
    /// subtask, stacking titles 75 units apart and subtasks by their wrapped text height, and
    /// records each task's widgets in a new TaskListItem.
    /// </summary>
    protected void PopulatePanel()
    {
        Dictionary<PublicConstants.EpisodeTask, GameTask> Tasks = SaveGameManager.GetInstance().GetCurrentData().GetTaskMap();
        
        GameTask G;
        
        int TaskCount = 0;
        
        CurrentTaskIndex = 0;
        
        // This only resets the list; the widgets of earlier entries are destroyed by Close, which
        // Awake and the close paths run before a new Open.
        Items.Clear();
        
        TaskListTitleButton TB;
        UISprite B;
        UILabel L;
        UnityEngine.Object O;
        
        List<UISprite> BulletsList = new List<UISprite>();
        List<UILabel> LabelsList = new List<UILabel>();
        
        float YOffset = 0f;
        string DescString;
        int SubCount = 0;
        
        string CroppedText;
        float MaxWidth;
        Vector2 Size;
        
        Vector3 LocalPos;
        
        foreach(PublicConstants.EpisodeTask T in Tasks.Keys)
        {
            // Completed tasks get no widgets and do not advance TaskCount, so TaskCount stays
            // equal to Items.Count and to the index passed to the callback.
            if (Tasks.TryGetValue(T, out G) && !G.Completed)
            {
                O = Instantiate(TitleButton.gameObject);
                TB = (O as GameObject).GetComponent<TaskListTitleButton>();
                
                TB.transform.parent = TitleButton.transform.parent;
                
                Vector3 Pos = TitleButton.transform.localPosition;
                // Titles stack downward from the template; the third unfinished task (Items.Count
                // 2) sits 150 units below it.
                Pos.y -= Items.Count * 75f;
                TB.transform.localPosition = Pos;
                
                TB.transform.localRotation = TitleButton.transform.localRotation;
                TB.transform.localScale = TitleButton.transform.localScale;
                
                // TaskCount is this item's index in Items, so the chosen callback reports the
                // matching position.
                TB.SetClickedCallback(GetButtonCallback(TaskCount));
                TB.SetCaption(PublicConstants.GetEpisodeTaskTitle(T));
                
                TaskListItem I = new TaskListItem();
                I.Button = TB;
                Items.Add(I);
                
                // A task without subtasks gets one bullet and one label holding the task's own
                // description, both at the template positions.
                if (G.SubTasks.Count==0)
                {
                    O = Instantiate(DescriptionBullet.gameObject);
                    B = (O as GameObject).GetComponent<UISprite>();
                
                    B.transform.parent = DescriptionBullet.transform.parent;
                
                    B.transform.localPosition = DescriptionBullet.transform.localPosition;
                    
                    B.transform.localRotation = DescriptionBullet.transform.localRotation;
                    B.transform.localScale = DescriptionBullet.transform.localScale;
                    
                    // Only the first task's description is left active; the rest are hidden until
                    // their title is clicked.
                    if (TaskCount>0)
                    {
                        NGUITools.SetActive(B.gameObject,false);
                    }
                    
                    
                    
                
                    O = Instantiate(DescriptionLabel.gameObject);
                    L = (O as GameObject).GetComponent<UILabel>();
                
                    L.transform.parent = DescriptionLabel.transform.parent;
                
                    L.transform.localPosition = DescriptionLabel.transform.localPosition;
                    
                    L.transform.localRotation = DescriptionLabel.transform.localRotation;
                    L.transform.localScale = DescriptionLabel.transform.localScale;
                    
                    L.text = PublicConstants.GetEpisodeTaskDescription(T);
                    if (TaskCount>0)
                    {
                        NGUITools.SetActive(L.gameObject,false);
                    }
                    
                    I.Bullets = new UISprite[] { B };
                    I.Labels = new UILabel[] { L };
                    
                
                }
                else
                {
                    // The per-task offsets and lists are reused across tasks; ToArray below copies
                    // them into the item before the next task clears them.
                    SubCount = 0;
                    YOffset = 0f;
                    BulletsList.Clear();
                    LabelsList.Clear();
                    
                    foreach(GameSubTask ST in G.SubTasks.Values)
                    {
                        // Completed subtasks get no widgets and do not advance SubCount or
                        // YOffset, so the shown ones close up without gaps.
                        if (!ST.Completed)
                        {
                            O = Instantiate(DescriptionBullet.gameObject);
                            B = (O as GameObject).GetComponent<UISprite>();
                        
                            B.transform.parent = DescriptionBullet.transform.parent;
                        
                            B.transform.localPosition = DescriptionBullet.transform.localPosition;
                            
                            B.transform.localRotation = DescriptionBullet.transform.localRotation;
                            B.transform.localScale = DescriptionBullet.transform.localScale;
                            BulletsList.Add(B);
                            
                            if (TaskCount>0)
                            {
                                NGUITools.SetActive(B.gameObject,false);
                            }
                            
                            DescString = PublicConstants.GetEpisodeSubTaskDescription(ST.SubTask);
                            O = Instantiate(DescriptionLabel.gameObject);
                            L = (O as GameObject).GetComponent<UILabel>();
                        
                            L.transform.parent = DescriptionLabel.transform.parent;
                        
                            L.transform.localPosition = DescriptionLabel.transform.localPosition;
                            
                            L.transform.localRotation = DescriptionLabel.transform.localRotation;
                            L.transform.localScale = DescriptionLabel.transform.localScale;
                            
                            L.text = DescString;
                            LabelsList.Add(L);
                            
                            if (TaskCount>0)
                            {
                                NGUITools.SetActive(L.gameObject,false);
                            }
                            
                            // The first shown subtask keeps the template position; each later one
                            // moves down by the total height accumulated from those before it.
                            if (SubCount>0)
                            {
                                LocalPos = L.transform.localPosition;
                                LocalPos.y -= YOffset;
                                L.transform.localPosition = LocalPos;
                                
                                LocalPos = B.transform.localPosition;
                                LocalPos.y -= YOffset;
                                B.transform.localPosition = LocalPos;
                            }
                            
                        
                            // Dividing the label's line width by its x scale gives the width in
                            // the font's own units; the text is wrapped to that width so the
                            // printed height reflects the actual line count.
                            MaxWidth = L.lineWidth / L.cachedTransform.localScale.x;
                            L.font.WrapText(DescString, out CroppedText, MaxWidth, 500f, 15);
                            Size = L.font.CalculatePrintedSize(CroppedText,false,UIFont.SymbolStyle.None);
                            
                            // Each subtask adds a 50-unit gap plus its wrapped height scaled into
                            // local units; with Size.y of 2 and a y scale of 20 the next subtask
                            // sits 50 + 40 = 90 units lower.
                            YOffset += 50f + Size.y * L.cachedTransform.localScale.y;
                            
                            SubCount++;
                        }
                    }
                    
                    I.Bullets = BulletsList.ToArray();
                    I.Labels = LabelsList.ToArray();
                }
                TaskCount++;
            }
        }
        
        // The templates are hidden so only the clones appear; they stay in the scene for the next
        // populate.
        NGUITools.SetActiveSelf(TitleButton.gameObject,false);
        NGUITools.SetActiveSelf(DescriptionBullet.gameObject,false);
        NGUITools.SetActiveSelf(DescriptionLabel.gameObject,false);
        
    }
    
    /// <summary>
    /// Maps an item index to one of seven fixed handlers, because the callback only carries the
    /// input type and not an index. Indexes 0 to 6 get their own handler; any other index falls
    /// back to ButtonClicked0, so an eighth title would select the first task.
    /// </summary>
    protected PublicConstants.ControlTypeCallback GetButtonCallback(int I)
    {
        PublicConstants.ControlTypeCallback Callback;
        switch(I)
        {
            case 0:
                Callback = ButtonClicked0;
                break;
            case 1:
                Callback = ButtonClicked1;
                break;
            case 2:
                Callback = ButtonClicked2;
                break;
            case 3:
                Callback = ButtonClicked3;
                break;
            case 4:
                Callback = ButtonClicked4;
                break;
            case 5:
                Callback = ButtonClicked5;
                break;
            case 6:
                Callback = ButtonClicked6;
                break;
            default:
                Callback = ButtonClicked0;
                break;
        }
        return Callback;
    }
    
    /// <summary>
    /// Plays the click, then swaps the visible task: the old title is deselected and its widgets
    /// hidden before CurrentTaskIndex moves, then the new task's widgets are shown and its title
    /// selected. Clicking the title already shown changes nothing.
    /// </summary>
    protected void ButtonClicked(int iIndex)
    {
        Click();
        if (CurrentTaskIndex != iIndex)
        {
            Items[CurrentTaskIndex].Button.SetSelected(false);
            HideTask();
            CurrentTaskIndex = iIndex;
            ShowTask();
            Items[CurrentTaskIndex].Button.SetSelected(true);
        }
    }
    
    protected void HideTask()
    {
        // Logs the index and count when CurrentTaskIndex is past the end of Items, before the
        // lookup.
        if (CurrentTaskIndex>=Items.Count)
        {
            Debug.LogWarning("Got a problem::"+CurrentTaskIndex+"::"+Items.Count);
        }
        TaskListItem TheTask = Items[CurrentTaskIndex];
        SetAssociatedItems(TheTask,false);
    }
    
    protected void ShowTask()
    {
        TaskListItem TheTask = Items[CurrentTaskIndex];
        SetAssociatedItems(TheTask,true);
    }
    
    /// <summary>
    /// Switches every label and bullet of one task on or off, together with their children.
    /// </summary>
    protected void SetAssociatedItems(TaskListItem I, bool Active)
    {
        foreach(UILabel L in I.Labels)
        {
            NGUITools.SetActive(L.gameObject,Active);
        }
        
        foreach(UISprite B in I.Bullets)
        {
            NGUITools.SetActive(B.gameObject,Active);
        }
    }
    
    /// <summary>
    /// One wrapper per index, each handing its fixed position to ButtonClicked; GetButtonCallback
    /// picks among them.
    /// </summary>
    protected void ButtonClicked0(MainMenuSettings.LastInputType L)
    {
        ButtonClicked(0);
    }
    
    protected void ButtonClicked1(MainMenuSettings.LastInputType L)
    {
        ButtonClicked(1);
    }
    
    protected void ButtonClicked2(MainMenuSettings.LastInputType L)
    {
        ButtonClicked(2);
    }
    
    protected void ButtonClicked3(MainMenuSettings.LastInputType L)
    {
        ButtonClicked(3);
    }
    
    protected void ButtonClicked4(MainMenuSettings.LastInputType L)
    {
        ButtonClicked(4);
    }
    
    protected void ButtonClicked5(MainMenuSettings.LastInputType L)
    {
        ButtonClicked(5);
    }
    
    protected void ButtonClicked6(MainMenuSettings.LastInputType L)
    {
        ButtonClicked(6);
    }
    
    /// <summary>
    /// With b true the game is resumed and the closing announced. The templates and buttons are
    /// hidden, and every cloned title, bullet and label is destroyed at once so none lingers into
    /// the next Open.
    /// </summary>
    public void Close(bool b)
    {
        if (b)
        {
            Messenger<bool>.Broadcast(MessengerMessageType.ResumeGame,true);
            Messenger<bool>.Broadcast(MessengerMessageType.TaskScreenCloses,true);
        }
        bOpen = false;
        
        NGUITools.SetActiveSelf(Background.gameObject,false);
        NGUITools.SetActiveSelf(HeadingLabel.gameObject,false);
        
        CloseButton.Disable();
        NGUITools.SetActiveSelf(DescriptionBullet.gameObject,false);
        NGUITools.SetActiveSelf(DescriptionLabel.gameObject,false);
        TitleButton.Disable();
        
        foreach(TaskListItem Item in Items)
        {
            DestroyImmediate(Item.Button.gameObject);
            foreach(UISprite B in Item.Bullets)
            {
                DestroyImmediate(B.gameObject);
            }
            
            foreach(UILabel L in Item.Labels)
            {
                DestroyImmediate(L.gameObject);
            }
            // The arrays are cleared on each item so they no longer refer to the destroyed
            // widgets.
            Item.Bullets = null;
            Item.Labels = null;
        }
        Items.Clear();
    }
    
    public bool IsOpen()
    {
        return bOpen;
    }
    
    void Update()
    {
        
    }
}
