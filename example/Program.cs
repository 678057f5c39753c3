// The example does the host's part and no more: it builds one scene as the apartment's would be, runs
// its frames, gives it a few inputs and prints what the game's own code did.
using System;
using UnityEngine;

/// <summary>
/// Builds the scene in code, steps it a frame or a span of seconds at a time through Host, and
/// prints what each input changed.
/// </summary>
static class Program
{
    //! a new object, inactive so that its fields can be set before its Awake
    static GameObject Make(string Name, Transform Parent = null)
    {
        GameObject G = new GameObject(Name);
        G.SetActive(false);
        if (Parent != null)
        {
            // Without a Parent the object stays at the root of the scene.
            G.transform.parent = Parent;
        }
        return G;
    }

    /// <summary>
    /// Unlike Make, this leaves the new object active. It returns the component so the caller can
    /// set its fields or nest another Child under it.
    /// </summary>
    static T Child<T>(string Name, Transform Parent) where T : Component
    {
        GameObject G = new GameObject(Name);
        G.transform.parent = Parent;
        return G.AddComponent<T>();
    }

    /// <summary>
    /// The AudioSource sits on its own root object named Name, because AudioManager.GetLevelEffect
    /// finds effects by their GameObject's name. The clip takes the same name and lasts Length
    /// seconds.
    /// </summary>
    static AudioSource Sound(string Name, float Length)
    {
        AudioSource S = new GameObject(Name).AddComponent<AudioSource>();
        S.clip = new AudioClip(Name, Length);
        return S;
    }

    //! the interface prefab with its panels
    static GameObject BuildUI()
    {
        // This prefab becomes UIManager.UIPrefab further down.
        GameObject UI = Host.CreatePrefab("UI");
        UI.AddComponent<UIPrefabExists>();
        Child<MainMenuRoot>("MainMenuRoot", UI.transform).InGame = true;
        // The spinner is a child of the loading screen's object because LoadingScreen shows and
        // hides just the children of its object.
        Child<UISprite>("Spinner", Child<LoadingScreen>("LoadingScreen", UI.transform).transform);
        Child<ConversationPanel>("ConversationPanel", UI.transform);
        Child<InventoryPanel>("InventoryPanel", UI.transform);

        RadialMenuPanel Radial = Child<RadialMenuPanel>("RadialMenu", UI.transform);
        Radial.SpeakButton = Child<RadialMenuSpeak>("Speak", Radial.transform);
        Radial.TakeButton = Child<RadialMenuTake>("Take", Radial.transform);
        Radial.UseButton = Child<RadialMenuUse>("Use", Radial.transform);
        // Each radial button gets its own Highlight child.
        Radial.SpeakButton.Highlight = Child<UISprite>("Highlight", Radial.SpeakButton.transform);
        Radial.TakeButton.Highlight = Child<UISprite>("Highlight", Radial.TakeButton.transform);
        Radial.UseButton.Highlight = Child<UISprite>("Highlight", Radial.UseButton.transform);

        Transform List = new GameObject("TaskList").transform;
        List.parent = UI.transform;
        TaskListTitleButton Title = Child<TaskListTitleButton>("Title", List);
        Title.Button = Child<MenuButton>("Button", Title.transform);
        Title.Button.Caption = Child<UILabel>("Caption", Title.Button.transform);
        Title.Background1 = Child<UISprite>("Background1", Title.transform);
        Title.Background2 = Child<UISprite>("Background2", Title.transform);
        // The panel sits on the TaskList object itself, whose children hold the title, the widgets
        // and the close button wired below.
        TaskListPanel Tasks = List.gameObject.AddComponent<TaskListPanel>();
        Tasks.TitleButton = Title;
        Tasks.Background = Child<UISprite>("Background", List);
        Tasks.HeadingLabel = Child<UILabel>("Heading", List);
        Tasks.DescriptionBullet = Child<UISprite>("Bullet", List);
        Tasks.DescriptionLabel = Child<UILabel>("Description", List);
        Tasks.DescriptionLabel.lineWidth = 400;
        Tasks.DescriptionLabel.font = Child<UIFont>("Font", List);
        Tasks.DescriptionLabel.transform.localScale = new Vector3(20f, 20f, 1f);
        Tasks.CloseButton = Child<RootMenuButton>("Close", List);
        return UI;
    }

    static GameCamera Camera(string Name)
    {
        GameObject G = Make(Name);
        G.AddComponent<Camera>();
        G.AddComponent<AudioListener>();
        G.AddComponent<Vignetting>();
        G.AddComponent<TwirlEffect>();
        G.AddComponent<CameraTransition>();
        G.SetActive(true);
        return G.AddComponent<GameCamera>();
    }

    //! the texts that show under T
    static void PrintLabels(Transform T)
    {
        UILabel L = T.GetComponent<UILabel>();
        // A label is printed only when its object is active in the hierarchy and its text is not
        // empty. Children of an inactive object are still visited but fail the same test.
        if (L != null && T.gameObject.activeInHierarchy && !string.IsNullOrEmpty(L.text))
        {
            Console.WriteLine("  " + T.name + ": " + L.text);
        }
        for (int i = 0; i < T.childCount; i++)
        {
            PrintLabels(T.GetChild(i));
        }
    }

    static void Main()
    {
        Host.Reset();
        // This is the path that Take.Anim names below, so the take node can load its clip by that
        // path.
        Host.RegisterResource("Anims/Mel/PickUp", new AnimationClip("PickUp", 1.0f));

        // the cameras
        GameObject Cams = Make("Cameras");
        CameraManager CM = Cams.AddComponent<CameraManager>();
        CM.Main = Camera("MainCamera");
        // The main camera is the only camera in the list.
        CM.Cams = new GameCamera[] { CM.Main };

        // Mel, and the digital camera she can take
        GameObject Mel = Make("Mel");
        Character MelChar = Mel.AddComponent<Character>();
        // This type matches Take.Char, so CharacterManager.GetCharacter finds Mel for the take.
        MelChar.CharacterType = PublicConstants.Character.Mel;
        MelChar.WalkAnimationName = "Walk";
        // InventoryPanel.TakeItem's From is this hand, so the bone must exist and sit under Mel.
        MelChar.RightHandBone = new GameObject("RightHand").transform;
        MelChar.RightHandBone.parent = Mel.transform;
        Mel.AddComponent<Animation>().AddClip(new AnimationClip("Idle", 2f), "Idle");
        Mel.AddComponent<NavMeshAgent>();
        Mel.SetActive(true);

        GameObject DigitalCamera = Make("DigitalCamera");
        DigitalCamera.AddComponent<Renderer>();
        // Clicking this hotspot opens the radial menu. Its Take button plays the TakeItemNode
        // below, whose ObjectName is this object's name.
        Hotspot CameraHotspot = DigitalCamera.AddComponent<Hotspot>();
        TakeItemNode Take = new TakeItemNode();
        Take.Char = PublicConstants.Character.Mel;
        Take.Anim = "Anims/Mel/PickUp";
        Take.ObjectName = "DigitalCamera";
        Take.ItemName = "E2_Camera";
        Take.TakeTime = 0.5f;
        CameraHotspot.TakeConversation = Take;
        DigitalCamera.SetActive(true);

        // the managers
        GameObject Managers = Make("Managers");
        Managers.AddComponent<SaveGameManager>();
        Managers.AddComponent<IdleMonitor>();
        AudioManager Audio = Managers.AddComponent<AudioManager>();
        // The effect is found by its object's name, as GetLevelEffect does.
        Audio.LevelEffects = new AudioSource[] { Sound("Click", 0.1f) };
        Audio.PickUpEffect = Sound("PickUp", 0.5f);
        // The character list is set while Managers is still inactive, before CharacterManager
        // wakes.
        Managers.AddComponent<CharacterManager>().Characters = new Character[] { MelChar };
        Managers.AddComponent<StreamManager>();
        Managers.AddComponent<UIManager>().UIPrefab = BuildUI();
        Managers.SetActive(true);
        // The cameras are activated after the managers.
        Cams.SetActive(true);

        // one object of each kind in the apartment
        Transform Fan = new GameObject("BankFan").AddComponent<BankFan>().transform;
        Transform Drawer = new GameObject("BedsideDrawer").AddComponent<BedsideDrawer>().transform;
        Transform Closet = new GameObject("ClosetDoor1").AddComponent<E2_ClosetDoor1>().transform;
        GameObject Cube = new GameObject("PuzzleCube2");
        Cube.AddComponent<Renderer>();
        Cube.AddComponent<E2_PuzzleCube2>();
        // The car is built inactive through Make because its animation, wheel speed and particle
        // systems must be set first. Wheels is an empty array rather than null.
        GameObject Car = Make("Patriotmobile");
        Car.AddComponent<Animation>().AddClip(new AnimationClip("Take 001", 1.5f), "Take 001");
        E2_Patriotmobile Patriotmobile = Car.AddComponent<E2_Patriotmobile>();
        Patriotmobile.WheelSpeed = new Vector3(360f, 0f, 0f);
        Patriotmobile.PSystems = new ParticleSystem[] { Child<ParticleSystem>("Exhaust", Car.transform) };
        Patriotmobile.Wheels = new GameObject[0];
        Car.SetActive(true);

        // The flags and tasks go into the save before the first frame, and the next print reports
        // the closet and cube as the scene set them up from it.
        SaveGameData Save = SaveGameManager.GetInstance().GetCurrentData();
        Save.SetFlag(PublicConstants.EpisodeFlag.E2_ClosetUnstuck, true);
        Save.SetFlag(PublicConstants.EpisodeFlag.E2_ClosetOpen, true);
        GameTask Money = new GameTask();
        // The sub-task is stored under the same value as its SubTask field.
        Money.SubTasks[PublicConstants.EpisodeSubTask.E2_GetMoney_Passport] = new GameSubTask { SubTask = PublicConstants.EpisodeSubTask.E2_GetMoney_Passport };
        Save.GetTaskMap()[PublicConstants.EpisodeTask.E2_InvestigateTheBanging] = new GameTask();
        Save.GetTaskMap()[PublicConstants.EpisodeTask.E2_GetMoney] = Money;

        // This is one frame of 1/30 s.
        Host.Step(1f / 30f);
        Console.WriteLine("Scene set up from the save: closet door at " + Closet.eulerAngles + ", puzzle cube 2 active: " + Cube.activeSelf);
        Host.Run(1f);
        Console.WriteLine("After 1 s the bank fan has turned to " + Fan.eulerAngles);

        // P is held for a single step and then released, so the game sees one press.
        Host.PressKey(KeyCode.P);
        Host.Step(1f / 30f);
        Host.ReleaseKey(KeyCode.P);
        Host.Run(2f);
        Console.WriteLine("Key P: the Patriotmobile's exhaust is playing: " + Patriotmobile.PSystems[0].isPlaying);

        Messenger<bool>.Broadcast(MessengerMessageType.OpenBedsideDrawer, true);
        Host.Run(1.6f);
        Console.WriteLine("OpenBedsideDrawer: the drawer slid to " + Drawer.position);

        // As sent by Unity on a click, this makes the hotspot open the radial menu on itself.
        DigitalCamera.SendMessage("OnMouseUpAsButton");
        // The Take button plays the hotspot's TakeConversation. The 1.5 s that follow cover the
        // 0.5 s TakeTime and the 1 s PickUp clip.
        RadialMenuPanel.GetInstance().TakeButton.SendMessage("OnPress", true);
        Host.Run(1.5f);
        Console.WriteLine("Click on the camera, then Take: inventory " + string.Join(", ", InventoryPanel.GetInstance().GetItems())
            + ", save " + string.Join(", ", Save.GetInventory()) + ", camera shown: " + DigitalCamera.renderer.enabled);

        TaskListPanel.GetInstance().Open(true);
        Host.Step(1f / 30f);
        // IsCounting turns false only through a PauseGame message, so this line shows whether
        // opening the task list sent one.
        Console.WriteLine("Task list open, idle monitor counting: " + IdleMonitor.GetInstance().IsCounting());
        PrintLabels(TaskListPanel.GetInstance().transform);
        // No step follows the click, so the next line shows the state straight after the click's
        // handlers ran.
        TaskListPanel.GetInstance().CloseButton.SendMessage("OnClick");
        Console.WriteLine("Close clicked: task list open " + TaskListPanel.GetInstance().IsOpen() + ", idle monitor counting: " + IdleMonitor.GetInstance().IsCounting());
    }
}
