/*
 * Exercises level objects by adding their components to fresh GameObjects and advancing the host
 * frame by frame with fixed time steps. Timings are then checked against transforms, particle
 * systems, sounds, messenger-driven moves and PNG files written under persistentDataPath. Messages
 * are sent with Messenger broadcasts and keys with Host.PressKey, each taking effect on the
 * following steps. MakeCamera reproduces a level's camera setup, in which the components are added
 * while inactive and woken together. The last three tests call PublicConstants directly, with no
 * frames at all.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

//! the game's scene objects and cameras, run through the game's own code as Unity runs it
public class EngineJobTests
{
    /// <summary>
    /// Each test gets a clean scene, since the host keeps a single scene for the whole process.
    /// </summary>
    public EngineJobTests()
    {
        Host.Reset();
    }

    /// <summary>
    /// Runs Count frames of Dt seconds each; for example, Steps(4, 0.25f) advances game time by 1 s
    /// in four updates.
    /// </summary>
    static void Steps(int Count, float Dt)
    {
        for (int i = 0; i < Count; i++)
        {
            Host.Step(Dt);
        }
    }

    //! width and height from a PNG's IHDR
    static int[] PngSize(string Path)
    {
        byte[] B = File.ReadAllBytes(Path);
        // A PNG begins with an 8-byte signature, then the IHDR chunk's 4-byte length and 4-byte
        // type. Width is therefore the big-endian word at bytes 16 to 19 and height the one at 20
        // to 23.
        return new[] { B[16] << 24 | B[17] << 16 | B[18] << 8 | B[19], B[20] << 24 | B[21] << 16 | B[22] << 8 | B[23] };
    }

    //! a scene camera woken by its CameraManager, as the level loads it
    static GameCamera MakeCamera(bool bTwirl)
    {
        // Both objects stay inactive while their components are added. The camera object is
        // activated before the manager's, which mirrors the way a loaded level wakes them.
        GameObject Go = new GameObject("Main");
        Go.SetActive(false);
        Go.AddComponent<Camera>();
        Go.AddComponent<AudioListener>();
        if (bTwirl)
        {
            Go.AddComponent<TwirlEffect>();
        }
        Go.AddComponent<CameraTransition>();
        GameCamera GC = Go.AddComponent<GameCamera>();

        GameObject M = new GameObject("CameraManager");
        M.SetActive(false);
        CameraManager CM = M.AddComponent<CameraManager>();
        CM.Cams = new[] { GC };
        CM.Main = GC;
        Go.SetActive(true);
        M.SetActive(true);
        return GC;
    }

    [Fact]
    public void BankFanTurnsFiveDegreesEachFrameWhateverItsLength()
    {
        BankFan Fan = new GameObject("Fan").AddComponent<BankFan>();
        // Two frames of very different length, 1/30 s and 1 s, are expected to leave the fan at 10
        // degrees of yaw, that is 5 degrees per frame.
        Host.Step(1 / 30f);
        Host.Step(1.0f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 10, 0), Fan.transform.rotation) < 0.01f);
    }

    [Theory]
    [InlineData(typeof(BasementSmokeEffects))]
    [InlineData(typeof(BasementSparkEffects))]
    public void BasementEffectIdlesForTheGapThenFiresForTheFireTimeAndRepeats(Type Effect)
    {
        AudioSource Sound = new GameObject("Spark").AddComponent<AudioSource>();
        // The 10 s clip keeps the spark sound playing when it is checked; an AudioManager object
        // is created alongside it.
        Sound.clip = new AudioClip("spark", 10.0f);
        new GameObject("AudioManager").AddComponent<AudioManager>();

        GameObject Go = new GameObject("Effect");
        Go.SetActive(false);
        ParticleSystem PS = Go.AddComponent<ParticleSystem>();
        Component C = Go.AddComponent(Effect);
        // Setting each min/max pair to one value fixes the gap at 1 s and the fire time at 0.5 s,
        // so the frame-by-frame checks are repeatable.
        foreach (string F in new[] { "MinGap", "MaxGap" })
        {
            Effect.GetField(F).SetValue(C, 1.0f);
        }
        foreach (string F in new[] { "MinFireTime", "MaxFireTime" })
        {
            Effect.GetField(F).SetValue(C, 0.5f);
        }
        if (Effect == typeof(BasementSparkEffects))
        {
            ((BasementSparkEffects)C).SoundEffect = Sound;
        }
        Go.SetActive(true);

        // With 0.25 s steps the effect is idle at 1.0 s and firing at 1.25 s. It still fires at
        // 1.75 s and has stopped at 2.0 s. It is idle again at 3.0 s and fires once more at 3.25
        // s.
        Steps(4, 0.25f);
        Assert.False(PS.isPlaying);
        Host.Step(0.25f);
        Assert.True(PS.isPlaying);
        // Only the spark variant has SoundEffect assigned, so only it is expected to start the
        // sound.
        Assert.Equal(Effect == typeof(BasementSparkEffects), Sound.isPlaying);
        Steps(2, 0.25f);
        Assert.True(PS.isPlaying);
        Host.Step(0.25f);
        Assert.False(PS.isPlaying);
        Steps(4, 0.25f);
        Assert.False(PS.isPlaying);
        Host.Step(0.25f);
        Assert.True(PS.isPlaying);
    }

    [Fact]
    public void DeskFanSpinsItsBladesAndSweepsItsCageBackPast45Degrees()
    {
        GameObject Go = new GameObject("DeskFan");
        Go.SetActive(false);
        E2_DeskFan Fan = Go.AddComponent<E2_DeskFan>();
        Fan.Blades = new GameObject("Blades").transform;
        Fan.Cage = new GameObject("Cage").transform;
        Go.SetActive(true);

        // After five 0.4 s steps (2 s) the cage is at 50 degrees of yaw, 25 degrees a second, and
        // the blades at 2000 degrees about z, 1000 a second. Fifty is past 45, and the next step
        // is expected to bring the cage back 10 degrees to 40.
        Steps(5, 0.4f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 50, 0), Fan.Cage.rotation) < 0.1f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 2000), Fan.Blades.rotation) < 0.1f);
        Host.Step(0.4f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 40, 0), Fan.Cage.rotation) < 0.1f);
    }

    [Fact]
    public void BedsideDrawerHoldsThenSlidesOpenAndBackClosed()
    {
        BedsideDrawer Drawer = new GameObject("Drawer").AddComponent<BedsideDrawer>();

        // After the open message the drawer holds at x = 0 for 0.75 s, then moves 0.175 per 0.375
        // s step up to 0.35. The close message gives the same 0.75 s hold, after which one 0.75 s
        // step brings it back to 0.
        Messenger<bool>.Broadcast(MessengerMessageType.OpenBedsideDrawer, true);
        Steps(3, 0.25f);
        Assert.Equal(0f, Drawer.transform.position.x, 3);
        Host.Step(0.375f);
        Assert.Equal(0.175f, Drawer.transform.position.x, 3);
        Host.Step(0.375f);
        Assert.Equal(0.35f, Drawer.transform.position.x, 3);

        Messenger<bool>.Broadcast(MessengerMessageType.CloseBedsideDrawer, true);
        Steps(3, 0.25f);
        Assert.Equal(0.35f, Drawer.transform.position.x, 3);
        Host.Step(0.75f);
        Assert.Equal(0f, Drawer.transform.position.x, 3);
    }

    [Fact]
    public void CameraFlashPlaysBothSystemsAfterTheDelayNotBefore()
    {
        GameObject Go = new GameObject("Flash");
        Go.SetActive(false);
        E2_CameraFlash Flash = Go.AddComponent<E2_CameraFlash>();
        Flash.P1 = new GameObject("P1").AddComponent<ParticleSystem>();
        Flash.P2 = new GameObject("P2").AddComponent<ParticleSystem>();
        Go.SetActive(true);

        // With a 0.5 s delay neither particle system plays at 0.4 s, and both play at 0.8 s.
        Messenger<float>.Broadcast(MessengerMessageType.CameraFlash, 0.5f);
        Steps(2, 0.2f);
        Assert.False(Flash.P1.isPlaying || Flash.P2.isPlaying);
        Steps(2, 0.2f);
        Assert.True(Flash.P1.isPlaying && Flash.P2.isPlaying);
    }

    [Fact]
    public void PatriotmobileEngagesAndDisengagesByMessageAndKeyP()
    {
        GameObject Go = new GameObject("Patriotmobile");
        Animation Anim = Go.AddComponent<Animation>();
        Anim.AddClip(new AnimationClip("Take 001", 1.0f), "Take 001");
        E2_Patriotmobile Car = Go.AddComponent<E2_Patriotmobile>();
        ParticleSystem PS = new GameObject("Exhaust").AddComponent<ParticleSystem>();
        Car.PSystems = new[] { PS };
        Car.Wheels = new[] { new GameObject("Wheel") };
        Car.WheelSpeed = new Vector3(90, 0, 0);

        // After engaging, the exhaust is still off at 0.5 s and on by 1.5 s. By then the wheel has
        // turned away from identity at WheelSpeed (90 about x). Disengaging stops the exhaust
        // within 1.5 s, and key P starts it again within 1.5 s.
        Messenger<bool>.Broadcast(MessengerMessageType.EngagePatriotmobile, true);
        Steps(2, 0.25f);
        Assert.False(PS.isPlaying);
        Steps(4, 0.25f);
        Assert.True(PS.isPlaying);
        Assert.True(Quaternion.Angle(Quaternion.identity, Car.Wheels[0].transform.rotation) > 1.0f);

        Messenger<bool>.Broadcast(MessengerMessageType.DisengagePatriotmobile, true);
        Steps(6, 0.25f);
        Assert.False(PS.isPlaying);

        Host.PressKey(KeyCode.P);
        Steps(6, 0.25f);
        Assert.True(PS.isPlaying);
    }

    [Fact]
    public void ScreenshotKeyKSavesTheNextNumberAtTwiceTheScreenSize()
    {
        Host.SetScreenSize(64, 36);
        string Dir = Application.persistentDataPath + "/Screenshots/";
        if (Directory.Exists(Dir))
        {
            Directory.Delete(Dir, true);
        }
        Directory.CreateDirectory(Dir);
        // The empty Screen0 and Screen1 files take the first two numbers, so the next shot must be
        // saved as Screen2.png.
        File.WriteAllText(Dir + "Screen0.png", "");
        File.WriteAllText(Dir + "Screen1.png", "");

        new GameObject("Screenshot").AddComponent<Screenshot>();
        // K is held for one frame and released, and one more frame is stepped before the file is
        // read. The 64x36 screen is expected to come out as 128x72.
        Host.PressKey(KeyCode.K);
        Host.Step(0.1f);
        Host.ReleaseKey(KeyCode.K);
        Host.Step(0.1f);

        Assert.Equal(new[] { 128, 72 }, PngSize(Dir + "Screen2.png"));
    }

    [Fact]
    public void GameCameraWritesAOneEighthThumbnailAfterTheFrameRenders()
    {
        Host.SetScreenSize(320, 180);
        GameCamera GC = MakeCamera(false);
        string Path = Application.persistentDataPath + "/thumb.png";
        File.Delete(Path);

        // Nothing is written until a frame has been stepped. The thumbnail is an eighth of the
        // screen: 320x180 gives 40x22 (180 / 8 = 22.5 kept as 22), and 640x360 gives 80x45.
        GC.TakeScreenshot(Path);
        Assert.False(File.Exists(Path));
        Host.Step(1 / 30f);

        Assert.Equal(new[] { 40, 22 }, PngSize(Path));

        Host.SetScreenSize(640, 360);
        GC.TakeScreenshot(Path);
        Host.Step(1 / 30f);
        Assert.Equal(new[] { 80, 45 }, PngSize(Path));
    }

    [Fact]
    public void CameraTransitionTwirlsFadesAndCallsBackAtMidAndEnd()
    {
        GameCamera GC = MakeCamera(true);
        CameraTransition T = GC.GetTransition();
        TwirlEffect Twirl = GC.GetComponent<TwirlEffect>();
        bool bMid = false;
        bool bDone = false;
        T.Begin(() => bMid = true, () => bDone = true);
        // The transition's material sits in its private field "mat", which is read here by
        // reflection.
        FieldInfo MatField = typeof(CameraTransition).GetField("mat", BindingFlags.NonPublic | BindingFlags.Instance);

        Host.Step(0.25f);
        Material Mat = (Material)MatField.GetValue(T);
        // The stub's Shader.Find knows only *.shader files shipped beside the tests, so
        // "Studio/CameraFade" must be among them and must have exactly one Pass block.
        Assert.Equal("Studio/CameraFade", Mat.shader.name);
        Assert.Equal(1, Mat.passCount);
        // The fade's alpha at 0.25 s is 0.25. It is 1 with the twirl at 180 degrees at 1.25 s,
        // before the mid callback. By 1.75 s the mid callback has run, the twirl is unwinding and
        // the alpha is 0.75. By 2.5 s the done callback has run and the twirl is disabled at angle
        // 0.
        Assert.Equal(0.25f, Mat.GetColor("_MainColor").a, 0.001f);

        Steps(4, 0.25f);
        Assert.Equal(180.0f, Twirl.angle, 0.01f);
        Assert.Equal(1.0f, Mat.GetColor("_MainColor").a, 0.001f);
        Assert.False(bMid);

        Steps(2, 0.25f);
        Assert.True(bMid);
        Assert.True(Twirl.angle < 180.0f);
        Assert.Equal(0.75f, Mat.GetColor("_MainColor").a, 0.001f);
        Assert.False(bDone);

        Steps(3, 0.25f);
        Assert.True(bDone);
        Assert.False(Twirl.enabled);
        Assert.Equal(0.0f, Twirl.angle);
    }

    [Fact]
    public void CameraTransitionIgnoresKeyAInPlayAndADoneCallbackMayBeginAnother()
    {
        GameCamera GC = MakeCamera(true);
        TwirlEffect Twirl = GC.GetComponent<TwirlEffect>();
        // Holding A for a frame during play must not switch the twirl on.
        Host.PressKey(KeyCode.A);
        Host.Step(0.25f);
        Host.ReleaseKey(KeyCode.A);
        Assert.False(Twirl.enabled);

        CameraTransition T = GC.GetTransition();
        bool bAgainDone = false;
        // The done callback begins a second transition. After 2.5 s the twirl is enabled again and
        // turns on the next frame; 2.5 s after that, the second done callback has fired.
        T.Begin(null, () => T.Begin(null, () => bAgainDone = true));
        Steps(10, 0.25f);
        Assert.True(Twirl.enabled);
        Host.Step(0.25f);
        Assert.True(Twirl.angle > 0.0f);
        Steps(10, 0.25f);
        Assert.True(bAgainDone);
    }

    [Fact]
    public void CameraTransitionWithoutTwirlDisablesItself()
    {
        // Without a TwirlEffect on the camera, the transition is expected to be disabled as soon
        // as it wakes.
        GameCamera GC = MakeCamera(false);
        Assert.False(GC.GetTransition().enabled);
    }

    [Fact]
    public void PublicConstantsLookUpNamesIgnoringCase()
    {
        // Name lookups ignore case. An empty item name gives None, but an empty map location
        // throws ArgumentException and a null item name throws ArgumentNullException.
        Assert.Equal(PublicConstants.ItemType.E2_Cheque, PublicConstants.GetItem("e2_cheque"));
        Assert.Equal(PublicConstants.ItemType.None, PublicConstants.GetItem(""));
        Assert.Equal(PublicConstants.MapLocation.E2_Park, PublicConstants.GetMapLocation("E2_PARK"));
        Assert.Equal(PublicConstants.EpisodeTask.E2_GetMoney, PublicConstants.GetEpisodeTask("E2_GetMoney"));
        Assert.Equal(PublicConstants.EpisodeSubTask.E2_GetMoney_Passport, PublicConstants.GetEpisodeSubTask("e2_getmoney_passport"));
        Assert.Equal(PublicConstants.EpisodeFlag.E2_HaveAPatriotmobile, PublicConstants.GetEpisodeFlag("E2_HaveAPatriotmobile"));
        Assert.Equal(PublicConstants.Achievement.SLOP_E2_USEDCARS, PublicConstants.GetAchievement("slop_e2_usedcars"));
    }

    [Fact]
    public void PublicConstantsUnknownNamesThrow()
    {
        Assert.Throws<ArgumentNullException>(() => PublicConstants.GetItem(null));
        Assert.Throws<ArgumentException>(() => PublicConstants.GetMapLocation(""));
        Assert.Throws<ArgumentException>(() => PublicConstants.GetEpisodeFlag("E2_NoSuchFlag"));
    }

    [Fact]
    public void PublicConstantsGiveTextsAndTheirFallbacks()
    {
        // Item descriptions and display names come back as French texts, and None gives an empty
        // string. A colour looked up by an unknown name is "FFFFFF". Task and sub-task numbers
        // outside the enums give error strings ending in that number, and a map location without a
        // text gives "Unknown".
        Assert.Equal("Chèque de 10000000 $", PublicConstants.GetItemDescription(PublicConstants.ItemType.E2_Cheque));
        Assert.Equal("", PublicConstants.GetItemDescription(PublicConstants.ItemType.None));
        Assert.Equal("Julie l'Infirmière", PublicConstants.GetCharacterDisplayName(PublicConstants.Character.NurseJulie));
        Assert.Equal("", PublicConstants.GetCharacterDisplayName(PublicConstants.Character.None));
        Assert.Equal("000066", PublicConstants.GetCharacterColour(PublicConstants.Character.Mel));
        Assert.Equal("336699", PublicConstants.GetCharacterColour("Narrateur"));
        Assert.Equal("FFFFFF", PublicConstants.GetCharacterColour("Penelope"));
        Assert.Equal("Faire un Plan", PublicConstants.GetEpisodeTaskTitle(PublicConstants.EpisodeTask.E2_MakeAPlan));
        Assert.StartsWith("Si vous devez", PublicConstants.GetEpisodeTaskDescription(PublicConstants.EpisodeTask.E2_MakeAPlan));
        Assert.StartsWith("La réceptionniste", PublicConstants.GetEpisodeTaskDescription(PublicConstants.EpisodeTask.E2_TransformIntoKyle));
        Assert.Equal("Error 101: Task description not found:99", PublicConstants.GetEpisodeTaskDescription((PublicConstants.EpisodeTask)99));
        Assert.StartsWith("La réceptionniste", PublicConstants.GetEpisodeSubTaskDescription(PublicConstants.EpisodeSubTask.E2_GetMoney_Passport));
        Assert.Equal("Error 102: Sub-Task description not found:99", PublicConstants.GetEpisodeSubTaskDescription((PublicConstants.EpisodeSubTask)99));
        Assert.Equal("Parc", PublicConstants.GetMapLocation(PublicConstants.MapLocation.E2_Park));
        Assert.Equal("Unknown", PublicConstants.GetMapLocation(PublicConstants.MapLocation.E1_Park));
    }
}
