/*
 * Marks a live copy of the UI prefab: Awake registers it as the static instance and reads, from
 * its child components, whether it is in-game (false without a MainMenuRoot child) and which
 * loading screen the two loading-screen methods use.
 */
using UnityEngine;

public class UIPrefabExists : MonoBehaviour
{
    protected static UIPrefabExists Instance;
    protected bool bInGame = false;
    protected LoadingScreen LoadScreen;
    void Awake()
    {
        Instance = this;
        MainMenuRoot MMR = (MainMenuRoot) GetComponentInChildren(typeof(MainMenuRoot));
        LoadScreen = (LoadingScreen) GetComponentInChildren(typeof(LoadingScreen));
        
        if (MMR!=null)
        {
            bInGame = MMR.InGame;
        }
    }
    
    public void MakeLoadingScreenActive()
    {
        LoadScreen.SilentlyShowLoadingScreen();
    }
    
    public bool IsLoadingScreenActive()
    {
        return LoadScreen.IsActive();
    }
    
    public bool IsInGame()
    {
        return bInGame;
    }
    
    public static UIPrefabExists GetInstance()
    {
        return Instance;
    }
}
