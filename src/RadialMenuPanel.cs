using UnityEngine;

/// <summary>
/// The radial menu opened on a hotspot: its Speak, Take and Use buttons play that hotspot's
/// conversations.
/// </summary>
public class RadialMenuPanel : MonoBehaviour
{
    public RadialMenuSpeak SpeakButton;
    public RadialMenuTake TakeButton;
    public RadialMenuUse UseButton;

    protected static RadialMenuPanel Instance;

    //! the hotspot the menu was opened on
    protected Hotspot CurrentHotspot;

    void Awake()
    {
        Wake();
    }

    //! called by UIManager outside play mode, where Awake is not run
    public void EditorAwake()
    {
        Wake();
    }

    /// <summary>
    /// The buttons are handed this menu and the menu starts closed.
    /// </summary>
    void Wake()
    {
        Instance = this;

        SpeakButton.SetMenu(this);
        TakeButton.SetMenu(this);
        UseButton.SetMenu(this);

        Close();
    }

    public static RadialMenuPanel GetInstance()
    {
        return Instance;
    }

    //! show and enable the buttons for this hotspot
    public void Open(Hotspot H)
    {
        CurrentHotspot = H;

        NGUITools.SetActive(SpeakButton.gameObject, true);
        NGUITools.SetActive(TakeButton.gameObject, true);
        NGUITools.SetActive(UseButton.gameObject, true);

        SpeakButton.SetEnabled(true);
        TakeButton.SetEnabled(true);
        UseButton.SetEnabled(true);
    }

    //! disable and hide the buttons
    public void Close()
    {
        SpeakButton.SetEnabled(false);
        TakeButton.SetEnabled(false);
        UseButton.SetEnabled(false);

        NGUITools.SetActive(SpeakButton.gameObject, false);
        NGUITools.SetActive(TakeButton.gameObject, false);
        NGUITools.SetActive(UseButton.gameObject, false);
    }

    public void TriggerSpeak()
    {
        Close();
        UIManager.GetInstance().GetConversationPanel().StartConversation(CurrentHotspot.SpeakConversation);
    }

    public void TriggerTake()
    {
        Close();
        UIManager.GetInstance().GetConversationPanel().StartConversation(CurrentHotspot.TakeConversation);
    }

    public void TriggerUse()
    {
        Close();
        UIManager.GetInstance().GetConversationPanel().StartConversation(CurrentHotspot.UseConversation);
    }
}
