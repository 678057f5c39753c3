using UnityEngine;

/// <summary>
/// Base of the radial menu's Speak, Take and Use buttons: a highlight shown while the mouse is over
/// an enabled button.
/// </summary>
public class RadialMenuButton : MonoBehaviour
{
    public UISprite Highlight;

    protected bool bEnabled;
    protected bool bMouseOver;

    //! show or hide the highlight
    public void DoHover(bool b)
    {
        NGUITools.SetActive(Highlight.gameObject, b);
    }

    /// <summary>
    /// A disabled button ignores presses and shows no highlight; enabled again, it is highlighted if the
    /// mouse went over it since. Disabling forgets the mouse-over, as the menu hides the button on close
    /// and a hidden button hears no hover end.
    /// </summary>
    public void SetEnabled(bool b)
    {
        bEnabled = b;
        bMouseOver = bMouseOver && b;
        DoHover(bEnabled && bMouseOver);
    }
}
