// Replaces NGUITools (Tasharen Entertainment's NGUI plug-in): turning interface objects on and off,
// one object alone or a whole hierarchy.
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// Sets the object and all below it: switching on goes down from the object, so each parent is
    /// active before its children wake; switching off goes up from the deepest children.
    /// </summary>
    public static void SetActive(GameObject go, bool state)
    {
        Transform T = go.transform;
        if (state)
        {
            SetActiveSelf(go, true);
        }
        
        for (int i = 0; i < T.childCount; i++)
        {
            SetActive(T.GetChild(i).gameObject, state);
        }
        
        if (!state)
        {
            SetActiveSelf(go, false);
        }
    }
    
    //! sets this object alone
    public static void SetActiveSelf(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
