using UnityEngine;

/// <summary>
/// Base of the menus' widgets: each widget overrides what it shows and how it answers a click.
/// </summary>
public class MenuWidget : MonoBehaviour
{
    //! show or hide the widget's background
    public virtual void SetBackground(bool b)
    {
    }

    public virtual void Enable()
    {
    }

    public virtual void Disable()
    {
    }

    //! clicked with the mouse
    public virtual void Click()
    {
    }

    //! clicked with the controller
    public virtual void ControllerClick()
    {
    }
}
