/*
 * Exercises the game's services through small scenes: save flags driving the initial scene set-up,
 * the apartment window's bang after idle time, pause and resolution handling by the cameras,
 * sub-task states and the Messenger. Each test sets save flags or profile values, creates the
 * components, and advances host time so their start-up runs before the assertions. Several tests
 * compare exact positions and angles that the set-up assigns for given flags.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Flag = PublicConstants.EpisodeFlag;

// The services: messages, save data and scene setup, audio, idle, profile.
public class ServiceTests
{
    public ServiceTests()
    {
        Host.Reset();
    }

    static T Add<T>(string Name) where T : Component
    {
        return new GameObject(Name).AddComponent<T>();
    }

    static AudioSource Sound(string Name)
    {
        AudioSource S = Add<AudioSource>(Name);
        S.clip = new AudioClip(Name, 1.0f);
        return S;
    }

    [Fact]
    public void SceneSetupRestoresTheSavedScene()
    {
        SaveGameData Data = Add<SaveGameManager>("Save").GetCurrentData();
        // Four flags are set before the objects exist: the drawer open, the closet unstuck and
        // open, and the phone box destroyed.
        Data.SetFlag(Flag.E2_BedsideDrawerOpen, true);
        Data.SetFlag(Flag.E2_ClosetUnstuck, true);
        Data.SetFlag(Flag.E2_ClosetOpen, true);
        Data.SetFlag(Flag.E2_PhoneBoxDestroyed, true);

        BedsideDrawer Drawer = Add<BedsideDrawer>("Drawer");
        E2_ClosetDoor1 Door1 = Add<E2_ClosetDoor1>("Door1");
        E2_ClosetDoor2 Door2 = Add<E2_ClosetDoor2>("Door2");
        E2_CoinBox Box = Add<E2_CoinBox>("CoinBox");
        E2_PhoneBooth Booth = Add<E2_PhoneBooth>("Booth");
        Renderer R1 = Add<Renderer>("Cube1");
        R1.gameObject.AddComponent<E2_PuzzleCube1>();
        Renderer R2 = Add<Renderer>("Cube2");
        // Cube 2 starts with its renderer off and cube 1 with it on. The asserts then show cube 1
        // kept active with its renderer turned off, and cube 2 deactivated with its renderer left
        // on.
        R2.enabled = false;
        R2.gameObject.AddComponent<E2_PuzzleCube2>();

        Hotspot Spot = Add<Hotspot>("Heartmobile_Hotspot");
        HotspotManager HM = Add<HotspotManager>("Hotspots");
        HM.Hotspots = new Hotspot[] { Spot };
        E2_Patriotmobile Car = Add<E2_Patriotmobile>("Patriotmobile");
        Car.bCave = true;

        // Messenger is used through static methods, so both listeners are removed once the step is
        // done.
        List<string> Order = new List<string>();
        System.Action<bool> Begin = b => Order.Add("Begin");
        System.Action<bool> End = b => Order.Add("End");
        Messenger<bool>.AddListener(MessengerMessageType.InitialSceneSetupBegin, Begin);
        Messenger<bool>.AddListener(MessengerMessageType.InitialSceneSetupEnd, End);
        // One 0.1 second step runs the set-up, and Begin is broadcast before End.
        Host.Step(0.1f);
        Messenger<bool>.RemoveListener(MessengerMessageType.InitialSceneSetupBegin, Begin);
        Messenger<bool>.RemoveListener(MessengerMessageType.InitialSceneSetupEnd, End);

        Assert.Equal(new[] { "Begin", "End" }, Order);
        Assert.Equal(new Vector3(0.35f, 0, 0), Drawer.transform.position);
        Assert.Equal(114.2748f, Door1.transform.eulerAngles.y, 2);
        Assert.Equal(261.4277f, Door2.transform.eulerAngles.y, 2);
        Assert.Equal(new Vector3(4.97068f, 0.1511747f, -3.218217f), Box.transform.localPosition);
        Assert.False(Booth.gameObject.activeSelf);
        Assert.True(R1.gameObject.activeSelf);
        Assert.False(R1.enabled);
        Assert.False(R2.gameObject.activeSelf);
        Assert.True(R2.enabled);
        Assert.False(Car.gameObject.activeSelf);
    }

    [Fact]
    public void AShutClosetKeepsDoorOneAndClosesDoorTwo()
    {
        // Only ClosetUnstuck is set, so door 1 stays at 0 degrees while door 2 is given an angle.
        // Without PhoneBoxDestroyed the booth stays active and is moved.
        Add<SaveGameManager>("Save").GetCurrentData().SetFlag(Flag.E2_ClosetUnstuck, true);
        E2_ClosetDoor1 Door1 = Add<E2_ClosetDoor1>("Door1");
        E2_ClosetDoor2 Door2 = Add<E2_ClosetDoor2>("Door2");
        E2_PhoneBooth Booth = Add<E2_PhoneBooth>("Booth");

        Host.Step(0.1f);

        Assert.Equal(0f, Door1.transform.eulerAngles.y, 2);
        // eulerAngles reads back between 0 and 360, so a small turn below zero shows as an angle
        // near 360.
        Assert.Equal(348.9606f, Door2.transform.eulerAngles.y, 2);
        Assert.True(Booth.gameObject.activeSelf);
        Assert.Equal(new Vector3(4.40683f, 0, -3.14659f), Booth.transform.localPosition);
    }

    // The apartment window with its sound and effects, and the idle monitor.
    static E2_ApartmentWindow Window(out AudioSource Bang)
    {
        Add<IdleMonitor>("Idle");
        E2_ApartmentWindow AW = Add<E2_ApartmentWindow>("E2_ApartmentWindow");
        // The same source is the window's Sound and the out parameter, so tests check isPlaying on
        // it directly.
        AW.Sound = Bang = Sound("Bang");
        AW.BangEffect = Add<ParticleSystem>("Fx1");
        AW.BangEffect2 = Add<ParticleSystem>("Fx2");
        AW.BangEffect3 = Add<ParticleSystem>("Fx3");
        return AW;
    }

    [Fact]
    public void TheWindowBangsAfterTwentySecondsOfIdleTime()
    {
        Add<SaveGameManager>("Save");
        AudioSource Bang;
        E2_ApartmentWindow W = Window(out Bang);

        // 19.9 seconds in 0.1 second steps is just under twenty, so nothing plays yet, and 0.3
        // more seconds crosses twenty.
        Host.Run(19.9f, 0.1f);
        Assert.False(Bang.isPlaying);
        Host.Run(0.3f, 0.1f);
        Assert.True(Bang.isPlaying);
        Host.Run(0.5f, 0.1f);
        Assert.True(W.BangEffect.isPlaying && W.BangEffect2.isPlaying && W.BangEffect3.isPlaying);
    }

    [Theory]
    [InlineData(Flag.E2_BlindsAreOpen, false)]
    [InlineData(Flag.E2_NurseJulieInApartment, false)]
    [InlineData(Flag.E2_MelOpeningBlinds, false)]
    [InlineData(Flag.E2_OpeningIntroPlayed, true)]
    public void TheWindowStaysQuiet(Flag Set, bool bPaused)
    {
        Add<SaveGameManager>("Save").GetCurrentData().SetFlag(Set, true);
        AudioSource Bang;
        Window(out Bang);
        // Thirty seconds is well past the twenty that trigger the bang above. In the
        // OpeningIntroPlayed row the game is also paused, so that row checks the flag and the
        // pause together.
        if (bPaused)
        {
            Messenger<bool>.Broadcast(MessengerMessageType.PauseGame, true);
        }

        Host.Run(30f, 0.5f);

        Assert.False(Bang.isPlaying);
    }

    // A CameraManager whose one camera is Main; Awake runs once the fields are set.
    static GameCamera Cameras()
    {
        GameObject C = new GameObject("Main");
        C.AddComponent<Camera>();
        C.AddComponent<AudioListener>();
        // Vignetting starts disabled, and the pause test expects it on while paused and off again
        // on resume.
        C.AddComponent<Vignetting>().enabled = false;
        GameCamera GC = C.AddComponent<GameCamera>();
        GameObject M = new GameObject("Cameras");
        M.SetActive(false);
        CameraManager CM = M.AddComponent<CameraManager>();
        CM.Main = GC;
        CM.Cams = new GameCamera[] { GC };
        M.SetActive(true);
        return GC;
    }

    [Fact]
    public void PausingVignettesTheCurrentCamera()
    {
        Vignetting V = Cameras().GetComponent<Vignetting>();

        Messenger<bool>.Broadcast(MessengerMessageType.PauseGame, true);
        Assert.True(V.enabled);
        Messenger<bool>.Broadcast(MessengerMessageType.ResumeGame, true);
        Assert.False(V.enabled);
    }

    [Fact]
    public void TheCameraFitsSixteenByNineToTheProfileResolution()
    {
        ProfileManager P = Add<ProfileManager>("Profile");
        P.ResolutionX = 1600;
        P.ResolutionY = 1200;

        // 1600 by 1200 is 4:3. A 16:9 picture at full width is 1600 * 9 / 16 = 900 high, which is
        // 900 / 1200 = 0.75 of the height, centred with 0.125 above and below.
        Rect R = Cameras().GetCamera().rect;

        Assert.Equal(new[] { 0f, 0.125f, 1f, 0.75f }, new[] { R.x, R.y, R.width, R.height });
    }

    [Fact]
    public void WithoutAProfileTheCameraFitsTheScreenThenResolutionChanges()
    {
        // With no ProfileManager the screen size is used. It is again 4:3, so the height is 0.75.
        Host.SetScreenSize(1600, 1200);
        Camera C = Cameras().GetCamera();
        Assert.Equal(0.75f, C.rect.height, 4);

        // For 2560 by 1080 the fit is by height: 1080 * 16 / 9 = 1920 wide, which is 1920 / 2560 =
        // 0.75 of the width, centred with 0.125 on each side.
        Messenger<Vector2>.Broadcast(MessengerMessageType.ResolutionChanged, new Vector2(2560, 1080));

        Rect R = C.rect;
        Assert.Equal(new[] { 0.125f, 0f, 0.75f, 1f }, new[] { R.x, R.y, R.width, R.height });
    }

    [Fact]
    public void SubTaskStateFollowsTheTaskMap()
    {
        var Task = PublicConstants.EpisodeTask.E2_GetMoney;
        var Sub = PublicConstants.EpisodeSubTask.E2_GetMoney_Passport;
        // A missing task and a task without the sub-task both read as Unstarted. An added sub-task
        // reads Active until Completed is set.
        SaveGameData Data = new SaveGameData();
        Assert.Equal(PublicConstants.TaskState.Unstarted, Data.GetSubTaskState(Task, Sub));

        GameTask T = new GameTask();
        Data.GetTaskMap()[Task] = T;
        Assert.Equal(PublicConstants.TaskState.Unstarted, Data.GetSubTaskState(Task, Sub));

        GameSubTask ST = new GameSubTask();
        T.SubTasks[Sub] = ST;
        Assert.Equal(PublicConstants.TaskState.Active, Data.GetSubTaskState(Task, Sub));

        ST.Completed = true;
        Assert.Equal(PublicConstants.TaskState.Complete, Data.GetSubTaskState(Task, Sub));
    }

    [Fact]
    public void AListenerMayRemoveListenersWhileABroadcastRuns()
    {
        int Calls = 0;
        System.Action<float> Second = f => Calls++;
        // First is declared before it is assigned so that its own lambda can pass First to
        // RemoveListener.
        System.Action<float> First = null;
        First = f =>
        {
            Calls++;
            Messenger<float>.RemoveListener(MessengerMessageType.CameraFlash, First);
            Messenger<float>.RemoveListener(MessengerMessageType.CameraFlash, Second);
        };
        Messenger<float>.AddListener(MessengerMessageType.CameraFlash, First);
        Messenger<float>.AddListener(MessengerMessageType.CameraFlash, Second);

        Messenger<float>.Broadcast(MessengerMessageType.CameraFlash, 0f);
        Messenger<float>.Broadcast(MessengerMessageType.CameraFlash, 0f);

        // The second broadcast reaches no listener, so the count of 2 means Second still ran in
        // the first broadcast after First had removed it.
        Assert.Equal(2, Calls);
    }
}
