/*
 * Tracks whether idle time counts: a PauseGame message stops the count and ResumeGame restarts it.
 * The component hears these messages only while it is enabled.
 */
using UnityEngine;

//! a singleton telling whether idle time counts: it does except while the game is paused
public class IdleMonitor : MonoBehaviour
{
    static IdleMonitor Instance;

    /// <summary>
    /// The count starts on, before any message arrives.
    /// </summary>
    protected bool bCounting = true;

    //! return the Instance
    public static IdleMonitor GetInstance()
    {
        if (Instance == null)
        {
            // The monitor is looked up when GetInstance runs before Awake has set Instance.
            Instance = FindObjectOfType(typeof (IdleMonitor)) as IdleMonitor;
        }

        return Instance;
    }

    void Awake()
    {
        Instance = this;
    }

    //! monitor pausing
    void OnEnable()
    {
        Messenger<bool>.AddListener(MessengerMessageType.PauseGame, OnPauseGame);
        Messenger<bool>.AddListener(MessengerMessageType.ResumeGame, OnResumeGame);
    }

    void OnDisable()
    {
        // The same handlers are removed, so a disabled monitor is not called and re-enabling it
        // does not register them twice.
        Messenger<bool>.RemoveListener(MessengerMessageType.PauseGame, OnPauseGame);
        Messenger<bool>.RemoveListener(MessengerMessageType.ResumeGame, OnResumeGame);
    }

    void OnPauseGame(bool b)
    {
        // The message's bool is ignored here.
        bCounting = false;
    }

    void OnResumeGame(bool b)
    {
        bCounting = true;
    }

    public bool IsCounting()
    {
        return bCounting;
    }
}
