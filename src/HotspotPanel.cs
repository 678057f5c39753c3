using UnityEngine;

/// <summary>
/// The UI prefab's panel naming the hotspot under the mouse: its widgets are the children of its object.
/// </summary>
public class HotspotPanel : MonoBehaviour
{
    //! the panel starts hidden: no hotspot is under the mouse yet
    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            NGUITools.SetActive(transform.GetChild(i).gameObject, false);
        }
    }

    //! called by UIManager outside play mode, where Awake is not run; the panel has nothing to wake
    public void EditorAwake()
    {
    }

    //! called by UIManager outside play mode, where Start is not run
    public void EditorStart()
    {
        Start();
    }
}
