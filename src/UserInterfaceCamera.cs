using UnityEngine;

//! the camera that draws the UI prefab
public class UserInterfaceCamera : MonoBehaviour
{
    protected static UserInterfaceCamera Instance;

    void Awake()
    {
        Instance = this;
    }

    //! called by UIManager outside play mode, where Awake is not run
    public void EditorAwake()
    {
        Awake();
    }

    public static UserInterfaceCamera GetInstance()
    {
        return Instance;
    }
}
