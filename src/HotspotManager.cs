using UnityEngine;

//! a singleton holding the scene's hotspots
public class HotspotManager : MonoBehaviour
{
    public Hotspot[] Hotspots;

    protected static HotspotManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public static HotspotManager GetInstance()
    {
        return Instance;
    }

    //! the hotspot whose object has this name, or null
    public Hotspot GetHotspot(string Name)
    {
        foreach (Hotspot H in Hotspots)
        {
            if (H.gameObject.name == Name)
            {
                return H;
            }
        }
        return null;
    }
}
