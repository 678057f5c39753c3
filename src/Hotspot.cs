using UnityEngine;

/// <summary>
/// Something in the scene that can be clicked: it opens the radial menu on itself, whose buttons play
/// its Speak, Take and Use conversations.
/// </summary>
public class Hotspot : MonoBehaviour
{
    public ConversationNode SpeakConversation;
    public ConversationNode TakeConversation;
    public ConversationNode UseConversation;

    protected bool bHotspotEnabled = true;

    //! sent by Unity when the hotspot is clicked
    public void OnMouseUpAsButton()
    {
        if (bHotspotEnabled)
        {
            RadialMenuPanel.GetInstance().Open(this);
        }
    }

    //! turn the hotspot off: clicked, it opens nothing
    public void DisableHotspot(bool b)
    {
        bHotspotEnabled = false;
    }
}
