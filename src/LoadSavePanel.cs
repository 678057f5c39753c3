using UnityEngine;

//! the UI prefab's load and save panel
public class LoadSavePanel : MonoBehaviour
{
    protected static LoadSavePanel Instance;

    void Awake()
    {
        Instance = this;
    }

    //! called by UIManager outside play mode, where Awake is not run
    public void EditorAwake()
    {
        Awake();
    }

    public static LoadSavePanel GetInstance()
    {
        return Instance;
    }
}
