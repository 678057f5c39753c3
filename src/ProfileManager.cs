using UnityEngine;

//! a singleton holding the player's profile settings
public class ProfileManager : MonoBehaviour
{
    static ProfileManager Instance;

    public int ResolutionX;
    public int ResolutionY;

    //! return the Instance, or null where the scene has none
    public static ProfileManager GetInstance()
    {
        if (Instance == null)
        {
            Instance = FindObjectOfType(typeof (ProfileManager)) as ProfileManager;
        }

        return Instance;
    }

    void Awake()
    {
        Instance = this;
    }

    public void GetResolution(out int X, out int Y)
    {
        X = ResolutionX;
        Y = ResolutionY;
    }
}
