/*
 * Builds small Unity hierarchies by hand to exercise the task list panel, the radial menu opened
 * from hotspots, the UIManager's handling of the UI prefab, and UITools.SetActive. Several
 * builders create a root inactive, assign its serialized fields, and then activate it, so the
 * components wake with their references in place. Assertions read the widgets back from the
 * hierarchy, mostly the "(Clone)" children that an open panel instantiates from its template
 * widgets. The tests read pause from whether the idle monitor is counting.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Task = PublicConstants.EpisodeTask;

// The task list, the radial menu and hotspots, the UI prefab, UITools.
public class MenuTests
{
    /// <summary>
    /// xUnit creates a new MenuTests for every test, so Host.Reset runs before each test.
    /// </summary>
    public MenuTests()
    {
        Host.Reset();
    }

    /// <summary>
    /// Returns the new T on a child named Name. The child follows its parent's activity, so a child
    /// added under an inactive root wakes only when that root is activated.
    /// </summary>
    static T Add<T>(GameObject Parent, string Name) where T : Component
    {
        GameObject G = new GameObject(Name);
        G.transform.parent = Parent.transform;
        return G.AddComponent<T>();
    }

    //! a task list as the UI prefab has it, over a save with two open tasks and a completed one
    static TaskListPanel TaskList()
    {
        // An IdleMonitor must exist because the tests query IdleMonitor.GetInstance().IsCounting()
        // after opening and closing the list.
        new GameObject("Idle").AddComponent<IdleMonitor>();
        // The test relies on the returned map being the one the save keeps, so these entries are
        // what the panel reads. GetMoney and ObtainCrimecave are open and MakeAPlan is completed,
        // which gives two titles.
        Dictionary<Task, GameTask> Map = new GameObject("Save").AddComponent<SaveGameManager>().GetCurrentData().GetTaskMap();
        Map[Task.E2_GetMoney] = new GameTask();
        Map[Task.E2_MakeAPlan] = new GameTask { Completed = true };
        Map[Task.E2_ObtainCrimecave] = new GameTask();

        GameObject Root = new GameObject("TaskList");
        // The root stays inactive while its fields are assigned, so the panel and title button
        // wake only at SetActive(true) below, with every reference set.
        Root.SetActive(false);
        TaskListTitleButton Title = Add<TaskListTitleButton>(Root, "Title");
        Title.Button = Add<MenuButton>(Title.gameObject, "Button");
        Title.Button.Caption = Add<UILabel>(Title.Button.gameObject, "Caption");
        Title.Background1 = Add<UISprite>(Title.gameObject, "BG1");
        Title.Background2 = Add<UISprite>(Title.gameObject, "BG2");
        TaskListPanel P = Root.AddComponent<TaskListPanel>();
        P.Background = Add<UISprite>(Root, "Background");
        P.HeadingLabel = Add<UILabel>(Root, "Heading");
        P.DescriptionBullet = Add<UISprite>(Root, "Bullet");
        P.DescriptionLabel = Add<UILabel>(Root, "Label");
        P.TitleButton = Title;
        P.CloseButton = Add<RootMenuButton>(Root, "Close");
        Root.SetActive(true);
        return P;
    }

    //! the widgets that the open list cloned under the panel
    static List<T> Clones<T>(TaskListPanel P) where T : Component
    {
        List<T> L = new List<T>();
        for (int i = 0; i < P.transform.childCount; i++)
        {
            // Only direct children are scanned, so the backgrounds nested inside each title clone
            // are never counted. The "(Clone)" suffix that Instantiate adds to names keeps the
            // template widgets themselves out.
            T C = P.transform.GetChild(i).GetComponent<T>();
            if (C != null && C.name.EndsWith("(Clone)"))
            {
                L.Add(C);
            }
        }
        return L;
    }

    /// <summary>
    /// Gives activeSelf for each clone of T in child order. For example, { true, false } means only
    /// the first of two descriptions is visible.
    /// </summary>
    static bool[] Shown<T>(TaskListPanel P) where T : Component
    {
        return Clones<T>(P).ConvertAll(C => C.gameObject.activeSelf).ToArray();
    }

    static bool Counting()
    {
        return IdleMonitor.GetInstance().IsCounting();
    }

    [Fact]
    public void TaskListOpensPausedWithOneTitlePerOpenTaskAndAClickedTitleShowsItsTask()
    {
        TaskListPanel P = TaskList();
        P.Open(true);

        Assert.False(Counting());
        List<TaskListTitleButton> Titles = Clones<TaskListTitleButton>(P);
        // The completed MakeAPlan gets no title. The captions are those of GetMoney and then
        // ObtainCrimecave.
        Assert.Equal(new[] { "Assurer le financement", "Obtenir un Quartier Général" },
            Titles.ConvertAll(T => T.Button.Caption.text));
        Assert.Equal(PublicConstants.GetEpisodeTaskDescription(Task.E2_ObtainCrimecave), Clones<UILabel>(P)[1].text);
        // Label clones are the task descriptions, and on opening only the first open task's
        // description is shown.
        Assert.Equal(new[] { true, false }, Shown<UILabel>(P));

        // The click reaches the title's MenuButton as an OnClick message. The second task's label
        // and bullet then become the only visible ones.
        Titles[1].Button.SendMessage("OnClick");

        Assert.Equal(new[] { false, true }, Shown<UILabel>(P));
        Assert.Equal(new[] { false, true }, Shown<UISprite>(P));
    }

    [Fact]
    public void TaskListCloseButtonClosesItAndResumesTheGame()
    {
        TaskListPanel P = TaskList();
        P.Open(true);

        // The close button takes the same OnClick message as the titles. Unlike the root-menu case
        // below, it also sets the idle monitor counting again.
        P.CloseButton.SendMessage("OnClick");

        Assert.False(P.IsOpen());
        Assert.True(Counting());
        Assert.Empty(Clones<TaskListTitleButton>(P));
        Assert.False(P.CloseButton.gameObject.activeSelf);
    }

    [Fact]
    public void OpeningTheRootMenuClosesTheTaskListButLeavesTheGamePaused()
    {
        TaskListPanel P = TaskList();
        P.Open(true);

        // OpeningRootMenu closes the list and drops its clones. The idle monitor keeps not
        // counting, so the game stays paused.
        Messenger<bool>.Broadcast(MessengerMessageType.OpeningRootMenu, true);

        Assert.False(P.IsOpen());
        Assert.Empty(Clones<UILabel>(P));
        Assert.False(Counting());
    }

    static T RadialButton<T>(GameObject Parent) where T : RadialMenuButton
    {
        // The child is named after the button type and gets the Highlight sprite that hovering
        // shows and hides.
        T B = Add<T>(Parent, typeof(T).Name);
        B.Highlight = Add<UISprite>(B.gameObject, "Highlight");
        return B;
    }

    static void Manager(GameObject Prefab)
    {
        // The manager is built inactive so that UIPrefab is set before its Awake runs at
        // SetActive(true).
        GameObject M = new GameObject("UIManager");
        M.SetActive(false);
        M.AddComponent<UIManager>().UIPrefab = Prefab;
        M.SetActive(true);
    }

    //! the UI prefab with its conversation panel and radial menu
    static GameObject RadialUI()
    {
        // The UIManager instantiates this object, so tests reach the copies through GetInstance
        // rather than the components created here.
        GameObject UI = Host.CreatePrefab("UI");
        Add<ConversationPanel>(UI, "Conversation");
        RadialMenuPanel R = Add<RadialMenuPanel>(UI, "Radial");
        R.SpeakButton = RadialButton<RadialMenuSpeak>(R.gameObject);
        R.TakeButton = RadialButton<RadialMenuTake>(R.gameObject);
        R.UseButton = RadialButton<RadialMenuUse>(R.gameObject);
        return UI;
    }

    //! the radial menu of the UI prefab, instantiated by the UIManager
    static RadialMenuTake RadialMenu()
    {
        Manager(RadialUI());
        // GetInstance returns the panel of the instantiated UI, so this is the clone's Take button
        // and not the one assigned in RadialUI.
        return RadialMenuPanel.GetInstance().TakeButton;
    }

    [Fact]
    public void HoveredRadialButtonHighlightsAndTakePlaysTheHotspotsTakeConversation()
    {
        RadialMenuTake Take = RadialMenu();
        // Both a speak and a take conversation are set, so the test can check that only the take
        // one starts.
        Hotspot H = new GameObject("Fridge").AddComponent<Hotspot>();
        H.SpeakConversation = new ConversationNode();
        H.TakeConversation = new ConversationNode();

        // Clicking the hotspot opens the radial menu, and the Take button shows unlit until it is
        // hovered.
        H.SendMessage("OnMouseUpAsButton");
        Assert.True(Take.gameObject.activeSelf);
        Assert.False(Take.Highlight.gameObject.activeSelf);
        Take.SendMessage("OnHover", true);
        Assert.True(Take.Highlight.gameObject.activeSelf);

        // The press is checked after one 0.1 second host step. By then the menu is hidden and only
        // the take conversation has started.
        Take.SendMessage("OnPress", true);
        Host.Step(0.1f);

        Assert.False(Take.gameObject.activeSelf);
        Assert.True(H.TakeConversation.bStarted);
        Assert.False(H.SpeakConversation.bStarted);

        // the mouse left the button while it was hidden: opened on another hotspot, it is not lit
        new GameObject("Sink").AddComponent<Hotspot>().SendMessage("OnMouseUpAsButton");
        Assert.True(Take.gameObject.activeSelf);
        Assert.False(Take.Highlight.gameObject.activeSelf);
    }

    [Fact]
    public void RadialButtonIgnoresHoverAndPressUntilOpenedThenHighlightsIfStillHovered()
    {
        RadialMenuTake Take = RadialMenu();
        Hotspot H = new GameObject("Fridge").AddComponent<Hotspot>();
        H.TakeConversation = new ConversationNode();
        // The button is shown by hand without opening the menu. Hover and press are then ignored:
        // nothing is lit and no conversation plays.
        Take.gameObject.SetActive(true);

        Take.SendMessage("OnHover", true);
        Take.SendMessage("OnPress", true);
        Assert.False(Take.Highlight.gameObject.activeSelf);
        Assert.False(ConversationPanel.GetInstance().IsPlaying());

        // Opening on H lights the button at once, because the earlier OnHover(true) was never
        // followed by OnHover(false).
        RadialMenuPanel.GetInstance().Open(H);
        Assert.True(Take.Highlight.gameObject.activeSelf);
    }

    [Fact]
    public void HotspotDisabledByTheCavesPatriotmobileOpensNoMenu()
    {
        RadialMenuTake Take = RadialMenu();
        new GameObject("Save").AddComponent<SaveGameManager>();
        // The hotspot uses the Heartmobile name and is registered with a HotspotManager, and the
        // Patriotmobile is in the cave. One step runs the components first, and the click that
        // follows leaves the Take button hidden.
        Hotspot H = new GameObject("Heartmobile_Hotspot").AddComponent<Hotspot>();
        new GameObject("Hotspots").AddComponent<HotspotManager>().Hotspots = new[] { H };
        new GameObject("Patriotmobile").AddComponent<E2_Patriotmobile>().bCave = true;
        Host.Step(0.1f);

        H.SendMessage("OnMouseUpAsButton");

        Assert.False(Take.gameObject.activeSelf);
    }

    static GameObject UIPrefab(bool bInGame)
    {
        GameObject UI = Host.CreatePrefab("UI");
        // InGame is the only difference between the replaced UI and the kept UI in the tests
        // below. Picture is the child checked as shown while a replacing UI loads.
        UI.AddComponent<UIPrefabExists>();
        Add<MainMenuRoot>(UI, "MainMenu").InGame = bInGame;
        Add<UISprite>(Add<LoadingScreen>(UI, "Loading").gameObject, "Picture");
        return UI;
    }

    [Fact]
    public void UIManagerInstantiatesTheUIPrefabWhenNoneExistsAndDestroyUIRemovesIt()
    {
        Manager(UIPrefab(true));

        GameObject UI = UIPrefabExists.GetInstance().gameObject;
        // Instantiate appends "(Clone)" to the name, which shows the manager copied the prefab
        // instead of using it.
        Assert.Equal("UI(Clone)", UI.name);
        Assert.False(UIPrefabExists.GetInstance().IsLoadingScreenActive());
        UIManager.GetInstance().DestroyUI();
        // Unity's overloaded == treats a destroyed object as null, so this checks that DestroyUI
        // removed the clone.
        Assert.True(UI == null);
    }

    [Fact]
    public void OutsidePlayModeGetConversationPanelInstantiatesTheUIAndWakesItsPanels()
    {
        GameObject UI = RadialUI();
        Add<LoadingScreen>(UI, "Loading");
        Add<LoadSavePanel>(UI, "LoadSave");
        Add<InventoryPanel>(UI, "Inventory");
        Add<HotspotPanel>(UI, "Hotspots");
        Add<UserInterfaceCamera>(UI, "UICamera");
        // With play mode off, GetConversationPanel is expected to instantiate the UI on demand so
        // its panels register their instances. A second call returns the same panel.
        Host.SetPlaying(false);
        Manager(UI);

        ConversationPanel P = UIManager.GetInstance().GetConversationPanel();

        Assert.Equal("UI(Clone)", P.transform.parent.name);
        Assert.True(InventoryPanel.GetInstance() != null && RadialMenuPanel.GetInstance() != null);
        Assert.Same(P, UIManager.GetInstance().GetConversationPanel());
    }

    [Fact]
    public void UIManagerReplacesAUINotInGameWithItsLoadingScreenShown()
    {
        // An older UI is already in the scene with InGame false. After the manager wakes and one
        // step runs, it is gone and the new UI shows its loading screen.
        UIPrefabExists Old = ((GameObject)Object.Instantiate(UIPrefab(false))).GetComponent<UIPrefabExists>();

        Manager(UIPrefab(true));
        Host.Step(0.1f);

        UIPrefabExists New = UIPrefabExists.GetInstance();
        Assert.True(Old == null);
        Assert.True(New.IsLoadingScreenActive());
        Assert.True(GameObject.Find("Picture").activeInHierarchy);
    }

    [Fact]
    public void UIManagerKeepsAUIThatIsInGame()
    {
        // This is the same set-up with the older UI in game. It stays the instance, so the prefab
        // given to the manager is not used.
        UIPrefabExists Old = ((GameObject)Object.Instantiate(UIPrefab(true))).GetComponent<UIPrefabExists>();

        Manager(UIPrefab(true));
        Host.Step(0.1f);

        Assert.Same(Old, UIPrefabExists.GetInstance());
        Assert.False(Old.IsLoadingScreenActive());
    }

    [Fact]
    public void UIToolsSetActiveSetsTheWholeHierarchy()
    {
        GameObject A = new GameObject("A");
        GameObject B = Add<UISprite>(A, "B").gameObject;
        GameObject C = Add<UISprite>(B, "C").gameObject;
        // C starts inactive under active parents. The first call therefore shows that SetActive
        // reaches inactive descendants, and the second that it clears every level, not only A.
        C.SetActive(false);

        UITools.SetActive(A, true);
        Assert.True(C.activeSelf);

        UITools.SetActive(A, false);
        Assert.False(A.activeSelf || B.activeSelf || C.activeSelf);
    }
}
