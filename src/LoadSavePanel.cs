using UnityEngine;

//! the UI prefab's load and save panel
public class LoadSavePanel : MonoBehaviour
{
    //! called by UIManager outside play mode, where Awake is not run; the panel has nothing to wake
    public void EditorAwake()
    {
    }
}
