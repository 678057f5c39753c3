/*
 * Checks the tweens and image effects that the game's components drive by stepping host time or
 * feeding times, then comparing transforms and effect fields with values of the easing curves. The
 * title button backgrounds, the stall door and the camera twirl are each sampled at points where
 * the curve has a known value. The task list test checks how a wrapped description label pushes
 * the next entry down.
 */
using UnityEngine;
using Xunit;

//! the jobs of the plug-in replacements (NGUI, iTween, EZ GUI, image effects), through the game's code
public class PluginTests
{
    /// <summary>
    /// xUnit creates a new instance per test, so Host.Reset runs before each test.
    /// </summary>
    public PluginTests()
    {
        Host.Reset();
    }

    static T Add<T>(GameObject Parent, string Name) where T : Component
    {
        GameObject G = new GameObject(Name);
        G.transform.parent = Parent.transform;
        return G.AddComponent<T>();
    }

    //! a title button built inactive, so that it wakes with its parts set
    static TaskListTitleButton TitleButton(GameObject Parent)
    {
        GameObject G = new GameObject("Title");
        G.SetActive(false);
        G.transform.parent = Parent.transform;
        TaskListTitleButton TB = G.AddComponent<TaskListTitleButton>();
        TB.Button = Add<MenuButton>(G, "Button");
        TB.Button.Caption = Add<UILabel>(TB.Button.gameObject, "Caption");
        TB.Background1 = Add<UISprite>(G, "BG1");
        TB.Background2 = Add<UISprite>(G, "BG2");
        G.SetActive(true);
        return TB;
    }

    //! within a tenth of a degree (float noise) of the given angles
    static bool Near(Transform T, Vector3 Euler)
    {
        // Quaternion.Angle compares whole rotations, so the same orientation written with
        // different Euler angles, such as -5.04 and 354.96 degrees, still matches.
        return Quaternion.Angle(T.localRotation, Quaternion.Euler(Euler)) < 0.1f;
    }

    [Fact]
    public void TitleButtonBackgroundsSpinAndScaleInOnHoverAndHideAfterShrinkOnExit()
    {
        TaskListTitleButton TB = TitleButton(new GameObject("UI"));
        // An empty click callback is registered because only the hover animation is exercised
        // here.
        TB.SetClickedCallback(L => { });
        Transform B1 = TB.Background1.transform, B2 = TB.Background2.transform;
        // After half a second with no hover, both backgrounds are hidden.
        Host.Run(0.5f);
        Assert.False(B1.gameObject.activeSelf);

        TB.Button.gameObject.SendMessage("OnHover", true);
        Assert.True(B1.gameObject.activeSelf && B2.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, B1.localScale);
        Host.Step(0.125f);
        // easeOutCirc at half time: sqrt(0.75); easeInOutCirc half way: half of 0.028 turns
        Assert.Equal(0.866f, B1.localScale.x, 3);
        Assert.True(Near(B1, new Vector3(0f, 0f, -5.04f)));
        Assert.True(Near(B2, new Vector3(0f, 0f, 5.04f)));
        // At 0.25 seconds the scale-in has reached one, which matches a quarter-second scale-in
        // whose midpoint is checked above.
        Host.Step(0.125f);
        Assert.Equal(Vector3.one, B2.localScale);
        // At 0.375 seconds the spin is again at -5.04 degrees, the same angle as at 0.125.
        Host.Step(0.125f);
        Assert.True(Near(B1, new Vector3(0f, 0f, -5.04f)));

        // On exit the spin resets to zero at once, while the scale shrinks over the same quarter
        // second.
        TB.Button.gameObject.SendMessage("OnHover", false);
        Assert.True(Near(B1, Vector3.zero));
        Host.Step(0.2f);
        // easeInCirc at 0.8 of the time: 1 - sqrt(0.36)
        Assert.True(B1.gameObject.activeSelf && Near(B1, Vector3.zero));
        // The 0.4 is progress from 1 toward 0, so the scale reads 1 - 0.4 = 0.6.
        Assert.Equal(0.6f, B1.localScale.x, 3);
        Host.Step(0.1f);
        // At 0.3 seconds the 0.25 second shrink is over and both backgrounds are hidden again.
        Assert.False(B1.gameObject.activeSelf || B2.gameObject.activeSelf);
    }

    [Fact]
    public void StallDoorTurns85DegreesIn05Seconds()
    {
        GameObject Door = new GameObject("StallDoor");
        Door.AddComponent<StallDoor>();
        Messenger<bool>.Broadcast(MessengerMessageType.OpenStallDoor, true);
        Host.Step(0.1f);
        // cubicInOut: -85 / 2 * 0.4^3
        Assert.True(Near(Door.transform, new Vector3(0f, -2.72f, 0f)));
        // At 0.5 seconds in total the door has turned the full -85 degrees. Running 0.6 seconds
        // after CloseStallDoor, longer than the half-second turn, brings it back to zero.
        Host.Step(0.4f);
        Assert.True(Near(Door.transform, new Vector3(0f, -85f, 0f)));
        Messenger<bool>.Broadcast(MessengerMessageType.CloseStallDoor, true);
        Host.Run(0.6f);
        Assert.True(Near(Door.transform, Vector3.zero));
    }

    [Fact]
    public void CameraTransitionTwirlFollowsCircInOutTo180AndBack()
    {
        GameObject Cam = new GameObject("Cam");
        TwirlEffect Twirl = Cam.AddComponent<TwirlEffect>();
        CameraTransition CT = Cam.AddComponent<CameraTransition>();
        // Wake is called by hand before BeginManually with two null arguments, and ProcessUpdate
        // is then given growing times.
        CT.Wake();
        CT.BeginManually(null, null);
        // a quarter of the way into each half: 90 * (1 - sqrt(0.75)) from its end
        CT.ProcessUpdate(0.3125f);
        Assert.Equal(12.058f, Twirl.angle, 2);
        // Each half spans 1.25 of the times given. At 0.625, halfway into the first half, the
        // angle is 90, and at 1.25 it is 180.
        CT.ProcessUpdate(0.625f);
        Assert.Equal(90f, Twirl.angle, 2);
        CT.ProcessUpdate(1.25f);
        Assert.Equal(180f, Twirl.angle, 2);
        // 1.5625 is a quarter into the second half, so the angle is 180 - 12.058 = 167.942 and the
        // effect is still enabled.
        CT.ProcessUpdate(1.5625f);
        Assert.Equal(167.942f, Twirl.angle, 2);
        Assert.True(Twirl.enabled);
        // At 2.5 the transition ends, with the angle back at zero and the twirl effect turned off.
        CT.ProcessUpdate(2.5f);
        Assert.Equal(0f, Twirl.angle);
        Assert.False(Twirl.enabled);
    }

    [Fact]
    public void TaskListLaysOutWrappedSubTasksByPrintedHeight()
    {
        // A SaveGameManager is created before the task map is filled. GetMoney gets two sub-tasks,
        // the discharge papers first.
        new GameObject("Save").AddComponent<SaveGameManager>();
        GameTask Task = new GameTask();
        Task.SubTasks[PublicConstants.EpisodeSubTask.E2_GetMoney_DischargePapers] = new GameSubTask { SubTask = PublicConstants.EpisodeSubTask.E2_GetMoney_DischargePapers };
        Task.SubTasks[PublicConstants.EpisodeSubTask.E2_GetMoney_Passport] = new GameSubTask { SubTask = PublicConstants.EpisodeSubTask.E2_GetMoney_Passport };
        SaveGameManager.GetInstance().GetCurrentData().GetTaskMap()[PublicConstants.EpisodeTask.E2_GetMoney] = Task;

        GameObject UI = new GameObject("UI");
        UI.SetActive(false);
        TaskListPanel P = Add<TaskListPanel>(UI, "TaskList");
        P.Background = Add<UISprite>(UI, "Background");
        P.HeadingLabel = Add<UILabel>(UI, "Heading");
        P.DescriptionBullet = Add<UISprite>(UI, "Bullet");
        P.DescriptionLabel = Add<UILabel>(UI, "Label");
        // The label and bullet templates and the title button are children of UI, and their clones
        // are found among UI's children below.
        P.TitleButton = TitleButton(UI);
        P.CloseButton = Add<RootMenuButton>(UI, "Close");
        // 400 pixels at scale 20 is 20 font units: 40 glyphs of the font's default 0.5
        P.DescriptionLabel.font = new GameObject("Font").AddComponent<UIFont>();
        P.DescriptionLabel.lineWidth = 400;
        P.DescriptionLabel.transform.localScale = new Vector3(20f, 20f, 1f);
        P.DescriptionLabel.transform.localPosition = new Vector3(0f, 100f, 0f);
        UI.SetActive(true);

        P.Open(false);

        Transform[] Labels = new Transform[2];
        Transform[] Bullets = new Transform[2];
        int L = 0, B = 0;
        for (int i = 0; i < UI.transform.childCount; i++)
        {
            Transform C = UI.transform.GetChild(i);
            if (C.name == "Label(Clone)") Labels[L++] = C;
            if (C.name == "Bullet(Clone)") Bullets[B++] = C;
        }
        Assert.Equal(100f, Labels[0].localPosition.y, 3);
        // the discharge papers text wraps into 8 lines of at most 40 glyphs: 50 + 8 * 20 below
        Assert.Equal(100f - 210f, Labels[1].localPosition.y, 3);
        // The bullet template sits at y 0 and the label template at y 100, so both second clones
        // move down by the same 210.
        Assert.Equal(-210f, Bullets[1].localPosition.y, 3);
        Assert.True(Labels[1].gameObject.activeInHierarchy);
    }
}
