using UnityEngine;

//! the camera that draws the UI prefab
public class UserInterfaceCamera : MonoBehaviour
{
    //! called by UIManager outside play mode, where Awake is not run; the camera has nothing to wake
    public void EditorAwake()
    {
    }
}
