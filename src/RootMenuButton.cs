using UnityEngine;

/// <summary>
/// A button of the root menu's kind: a click hands the input type to its callback.
/// </summary>
public class RootMenuButton : MonoBehaviour
{
    protected PublicConstants.ControlTypeCallback Callback;

    public void SetClickedCallback(PublicConstants.ControlTypeCallback CB)
    {
        Callback = CB;
    }

    //! sent by NGUI when the button is clicked with the mouse
    public void OnClick()
    {
        Callback(MainMenuSettings.LastInputType.Mouse);
    }

    //! show the button
    public void Enable()
    {
        NGUITools.SetActiveSelf(gameObject, true);
    }

    //! hide the button
    public void Disable()
    {
        NGUITools.SetActiveSelf(gameObject, false);
    }
}
