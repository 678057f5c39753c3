/*
 * Builds one small scene per test: Mel with a NavMeshAgent and an Animation, two named points, the
 * managers, and audio sources for rain and pick-up. A ConversationPanel and an InventoryPanel sit
 * on a UI object. Each test hands a node or a chain of nodes to the panel and then advances host
 * time in chunks of seconds. At set moments it checks what the game code has done by then:
 * animations, the character's place and facing, sounds, camera choice, inventory and save data.
 * The managers are reached through GetInstance, so the constructor has to add them before any test
 * plays a node.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Conversations, each played through ConversationPanel frame by frame.
public class ConversationTests
{
    /// <summary>
    /// The task and sub-task that AddSubTask writes into the save; SubTaskBranchesFollowTheSave
    /// names the same pair again as the strings "E2_GetMoney" and "E2_GetMoney_Passport".
    /// </summary>
    const PublicConstants.Character Mel = PublicConstants.Character.Mel;
    const PublicConstants.EpisodeTask Task = PublicConstants.EpisodeTask.E2_GetMoney;
    const PublicConstants.EpisodeSubTask Sub = PublicConstants.EpisodeSubTask.E2_GetMoney_Passport;
    readonly Character Ch;
    readonly ConversationPanel Panel;
    readonly AudioManager Audio;
    readonly Transform Seat, Door;

    /// <summary>
    /// Host.Reset runs first so each test builds on an empty scene rather than on the objects left
    /// by the test before.
    /// </summary>
    public ConversationTests()
    {
        Host.Reset();
        var c = new GameObject("Mel");
        c.AddComponent<Animation>();
        // The agent starts disabled, and the sitting test later expects it to be enabled again.
        c.AddComponent<NavMeshAgent>().enabled = false;
        Ch = c.AddComponent<Character>();
        Ch.CharacterType = Mel;
        Ch.WalkAnimationName = "Walk";
        Ch.RightHandBone = new GameObject("Hand").transform;
        foreach (var n in new[] { "Walk", "Idle", "SitIdle" })
        {
            // Walk, Idle and SitIdle are 1 s clips put straight on Mel's Animation. SitDown,
            // StandUp, Wave and Take are 2 s clips registered only as resources under
            // "Anims/Mel/", and the tests expect those to be gone from the Animation once their
            // node is done.
            c.animation.AddClip(new AnimationClip(n, 1f), n);
        }
        foreach (var n in new[] { "SitDown", "StandUp", "Wave", "Take" })
        {
            Host.RegisterResource("Anims/Mel/" + n, new AnimationClip(n, 2f));
        }
        var m = new GameObject("Managers");
        m.AddComponent<CharacterManager>().Characters = new[] { Ch };
        Seat = new GameObject("Seat").transform;
        Seat.position = new Vector3(4, 0, 0);
        Seat.rotation = Quaternion.Euler(0, 90, 0);
        Door = new GameObject("Door").transform;
        Door.position = new Vector3(0, 0, 6);
        // Nodes name their target points by these GameObject names, "Seat" and "Door".
        m.AddComponent<PointManager>().Points = new[] { Seat, Door };
        m.AddComponent<StreamManager>();
        m.AddComponent<SaveGameManager>();
        Audio = m.AddComponent<AudioManager>();
        // The rain clip is 10 s long so it is still playing when the stop-sound test checks it;
        // StopSoundNode finds it by the name "Rain".
        Audio.LevelEffects = new[] { Source("Rain", 10f) };
        Audio.PickUpEffect = Source("PickUp", 1f);
        var ui = new GameObject("UI");
        Panel = ui.AddComponent<ConversationPanel>();
        // TakingAnItemHidesItAndFillsTheInventoryAndTheSave reads the item back through
        // InventoryPanel.GetInstance, so this panel must exist.
        ui.AddComponent<InventoryPanel>();
    }

    static AudioSource Source(string name, float length)
    {
        var s = new GameObject(name).AddComponent<AudioSource>();
        s.clip = new AudioClip(name, length);
        return s;
    }

    /// <summary>
    /// Starts the chain at the given node, then lets the host run for the given seconds of game
    /// time.
    /// </summary>
    void Play(ConversationNode first, float seconds)
    {
        Panel.StartConversation(first);
        Host.Run(seconds);
    }

    /// <summary>
    /// Puts a fresh GameTask holding only the passport sub-task into the current save's task map.
    /// It returns that sub-task so a test can flip Completed on it.
    /// </summary>
    GameSubTask AddSubTask()
    {
        var t = new GameTask();
        t.SubTasks[Sub] = new GameSubTask { SubTask = Sub };
        SaveGameManager.GetInstance().GetCurrentData().GetTaskMap()[Task] = t;
        return t.SubTasks[Sub];
    }

    [Fact]
    public void MelWalksToTheSeatSitsThenStandsAndWalksToTheDoor()
    {
        Play(new SitDownNode(0, Mel, "Anims/Mel/SitDown", "SitIdle", "Seat", true, "", 1, 0), 0.5f);
        Assert.True(Ch.animation.IsPlaying("Walk"));
        // a 1 s walk, then the whole 2 s sit
        Host.Run(2f);
        Assert.True(Ch.animation.IsPlaying("SitDown"));
        // By 3.5 s the 2 s sit has finished. The test expects the panel to be idle, Mel exactly on
        // the seat and within 0.1 degree of its 90 degree yaw, the SitIdle loop playing, and the
        // SitDown resource clip taken off the Animation.
        Host.Run(1f);
        Assert.False(Panel.IsPlaying());
        Assert.True(Ch.transform.position == Seat.position);
        Assert.True(Quaternion.Angle(Ch.transform.rotation, Seat.rotation) < 0.1f);
        Assert.True(Ch.animation.IsPlaying("SitIdle"));
        Assert.True(Ch.GetAgent().enabled);
        Assert.Null(Ch.animation["SitDown"]);

        // The stand-up chain gets 1 s to be inside the 2 s StandUp clip, then 2.5 s more to finish
        // it, walk to the door at (0, 0, 6) and settle in Idle.
        Play(new StandUpNode(0, Mel, "Anims/Mel/StandUp", "Idle", "Door", true, "", 1, 0), 1f);
        Assert.True(Ch.animation.IsPlaying("StandUp"));
        Host.Run(2.5f);
        Assert.False(Panel.IsPlaying());
        Assert.True(Ch.transform.position == Door.position);
        Assert.True(Ch.animation.IsPlaying("Idle"));
    }

    [Fact]
    public void AStartedAnimationOutlivesItsNodeAndIsRemovedAtTheEnd()
    {
        // The looping Wave node hands over to a plain node with a 1 s delay. At 0.5 s the panel is
        // still busy and Wave plays; by 1.5 s the delay has ended the conversation and the Wave
        // clip has been removed.
        var wave = new StartAnimationNode { Char = Mel, Anim = "Anims/Mel/Wave", AnimSpeed = 1, AnimWrapMode = WrapMode.Loop, AnimBlendTime = 0.1f };
        wave.SetNextNode(new ConversationNode { Delay = 1f });
        Play(wave, 0.5f);
        Assert.True(Panel.IsPlaying());
        Assert.True(Ch.animation.IsPlaying("Wave"));
        Host.Run(1f);
        Assert.False(Panel.IsPlaying());
        Assert.Null(Ch.animation["Wave"]);

        // a plain name plays the character's own state, which stays on it
        Play(new StartAnimationNode { Char = Mel, Anim = "SitIdle", AnimSpeed = 1, AnimWrapMode = WrapMode.Loop }, 0.1f);
        Assert.True(Ch.animation.IsPlaying("SitIdle"));
        Assert.NotNull(Ch.animation["SitIdle"]);
    }

    [Fact]
    public void AStopSoundNodeStopsTheNamedSoundAfterItsDelay()
    {
        // The rain is started by hand. With a 0.5 s delay it still plays at 0.3 s and has stopped
        // by 0.7 s, by which time the conversation is over.
        Audio.LevelEffects[0].Play();
        Play(new StopSoundNode(0.5f, "Rain"), 0.3f);
        Assert.True(Audio.LevelEffects[0].isPlaying);
        Host.Run(0.4f);
        Assert.False(Audio.LevelEffects[0].isPlaying);
        Assert.False(Panel.IsPlaying());
    }

    [Fact]
    public void AMissingSoundStillEndsTheConversation()
    {
        // "Thunder" matches no level effect, and the panel is still expected to finish within 0.1
        // s.
        Play(new StopSoundNode(0, "Thunder"), 0.1f);
        Assert.False(Panel.IsPlaying());
    }

    [Fact]
    public void SubTaskBranchesFollowTheSave()
    {
        // While Completed is false, the active check takes its true branch and the condition node
        // for state Active holds. Once Completed is set, the resolved check takes its true branch
        // and the same condition no longer holds.
        var sub = AddSubTask();
        var active = new SubTaskActiveNode(0, "E2_GetMoney", "E2_GetMoney_Passport");
        var resolved = new SubTaskResolvedNode { TaskName = "E2_GetMoney", SubTaskName = "E2_GetMoney_Passport" };
        ConversationNode activeYes = new ConversationNode(), activeNo = new ConversationNode();
        ConversationNode resolvedYes = new ConversationNode(), resolvedNo = new ConversationNode();
        active.SetTrueFalseNodes(activeYes, activeNo);
        resolved.SetTrueFalseNodes(resolvedYes, resolvedNo);
        var test = new SubTaskConditionNode { Task = Task, SubTask = Sub, TestState = PublicConstants.TaskState.Active };

        Play(active, 0.2f);
        // bStarted on the two follow-up nodes shows which branch the check node passed control to.
        Assert.True(activeYes.bStarted && !activeNo.bStarted);
        Assert.True(test.IsValid());

        sub.Completed = true;
        Play(resolved, 0.2f);
        Assert.True(resolvedYes.bStarted && !resolvedNo.bStarted);
        Assert.False(test.IsValid());
    }

    [Fact]
    public void ASwitchCameraNodeMakesTheNamedCameraCurrent()
    {
        var holder = new GameObject("Cameras");
        // The holder stays inactive while the cameras are built and Cams and Main are assigned.
        // That way anything run when the manager wakes already sees them.
        holder.SetActive(false);
        var cams = new List<GameCamera>();
        foreach (var n in new[] { "Main", "Close" })
        {
            var g = new GameObject(n);
            g.transform.parent = holder.transform;
            g.AddComponent<Camera>();
            g.AddComponent<AudioListener>();
            cams.Add(g.AddComponent<GameCamera>());
        }
        var cm = holder.AddComponent<CameraManager>();
        cm.Cams = cams.ToArray();
        cm.Main = cams[0];
        holder.SetActive(true);

        Play(new SwitchCameraNode { CameraName = "Close" }, 0.1f);
        Assert.Same(cams[1], cm.GetCurrentCamera());
        Assert.True(cams[1].GetCamera().enabled);
        Assert.False(cams[0].GetCamera().enabled);
    }

    [Fact]
    public void TakingAnItemHidesItAndFillsTheInventoryAndTheSave()
    {
        var coin = new GameObject("Coin");
        // Records the name sent with GameObjectDisabled. The listener is removed again once the
        // take has happened.
        string disabled = null;
        System.Action<string> heard = n => disabled = n;
        Messenger<string>.AddListener(MessengerMessageType.GameObjectDisabled, heard);
        var take = new TakeItemNode { Char = Mel, Anim = "Anims/Mel/Take", ObjectName = "Coin", ItemName = "E2_BagOfCoins", TakeTime = 0.5f };
        // With TakeTime 0.5 and a 2 s Take clip, the coin is expected to be still active at 0.8 s
        // and hidden by 1.2 s. By then the pick-up sound plays and the item is in both the
        // inventory panel and the save. By 2.2 s the panel has ended and Mel is back in Idle.
        Play(take, 0.8f);
        Assert.True(coin.activeSelf);
        Host.Run(0.4f);
        Messenger<string>.RemoveListener(MessengerMessageType.GameObjectDisabled, heard);
        Assert.False(coin.activeSelf);
        Assert.Equal("Coin", disabled);
        Assert.True(Audio.PickUpEffect.isPlaying);
        Assert.Contains(PublicConstants.ItemType.E2_BagOfCoins, InventoryPanel.GetInstance().GetItems());
        Assert.Contains(PublicConstants.ItemType.E2_BagOfCoins, SaveGameManager.GetInstance().GetCurrentData().GetInventory());
        Host.Run(1f);
        Assert.False(Panel.IsPlaying());
        Assert.True(Ch.animation.IsPlaying("Idle"));

        // A plain state name with empty object and item names still ends within 1.5 s, and the
        // character's own SitIdle state stays on its Animation.
        Play(new TakeItemNode { Char = Mel, Anim = "SitIdle", ObjectName = "", ItemName = "", TakeTime = 1 }, 1.5f);
        Assert.False(Panel.IsPlaying());
        Assert.NotNull(Ch.animation["SitIdle"]);
    }
}
