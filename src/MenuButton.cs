using UnityEngine;

/// <summary>
/// An NGUI button with a caption label; NGUI's OnClick and OnHover messages call the callbacks set
/// on it, which must have been set first.
/// </summary>
public class MenuButton : MonoBehaviour
{
    public UILabel Caption;

    protected PublicConstants.SimpleCallback ClickedCallback;
    protected PublicConstants.SimpleCallback EnterCallback;
    protected PublicConstants.SimpleCallback ExitCallback;

    public void SetClickedCallback(PublicConstants.SimpleCallback CB)
    {
        ClickedCallback = CB;
    }

    public void SetEnterCallback(PublicConstants.SimpleCallback CB)
    {
        EnterCallback = CB;
    }

    public void SetExitCallback(PublicConstants.SimpleCallback CB)
    {
        ExitCallback = CB;
    }

    public void SetCaption(string C)
    {
        Caption.text = C;
    }

    //! sent by NGUI when the button is clicked
    public void OnClick()
    {
        ClickedCallback();
    }

    //! sent by NGUI when the mouse enters (true) or leaves (false) the button
    public void OnHover(bool IsOver)
    {
        if (IsOver)
        {
            EnterCallback();
        }
        else
        {
            ExitCallback();
        }
    }
}
