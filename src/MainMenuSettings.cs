using UnityEngine;

//! the main menu's settings
public class MainMenuSettings
{
    //! the kind of input that last drove a menu
    public enum LastInputType
    {
        Mouse,
        Controller
    }
}
