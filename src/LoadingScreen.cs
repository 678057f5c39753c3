using UnityEngine;

/// <summary>
/// The loading screen of the UI prefab: its widgets are the children of its object, hidden until it is
/// shown.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    protected bool bActive;

    void Awake()
    {
        SetShown(false);
    }

    //! called by UIManager outside play mode, where Awake is not run
    public void EditorAwake()
    {
        Awake();
    }

    //! show the loading screen at once, without a fade
    public void SilentlyShowLoadingScreen()
    {
        SetShown(true);
    }

    public bool IsActive()
    {
        return bActive;
    }

    void SetShown(bool b)
    {
        bActive = b;
        for (int i = 0; i < transform.childCount; i++)
        {
            NGUITools.SetActive(transform.GetChild(i).gameObject, b);
        }
    }
}
