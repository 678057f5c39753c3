/*
 * Makes sure a copy of the UI prefab exists and tracks the copy it creates in a static field.
 * Awake instantiates the prefab when no UIPrefabExists instance is registered, or replaces a
 * registered copy that is not in-game with a fresh one whose loading screen is shown silently; an
 * in-game copy is kept. DestroyUI stops EZAnimator animations and destroys the tracked copy, and
 * GetConversationPanel instantiates the prefab on demand, running each panel's editor setup when
 * not playing.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public GameObject UIPrefab;
    protected static UIManager Instance;
    /// <summary>
    /// Static, so the copy created by one UIManager's Awake can be destroyed through any instance's
    /// DestroyUI.
    /// </summary>
    protected static GameObject CurrentPrefab = null;
    
    void Awake()
    {
        // Without a prefab Awake leaves Instance unset, so GetInstance has to find this component
        // with FindObjectOfType.
        if (UIPrefab==null)
        {
            return;
        }
        Instance = this;
        UIPrefabExists Exists = UIPrefabExists.GetInstance();
        if (Exists == null)
        {
            CurrentPrefab = Instantiate(UIPrefab) as GameObject;
        }
        else if (!Exists.IsInGame())
        {
            bool bLoading = Exists.IsLoadingScreenActive();
            Destroy(Exists.gameObject);
            
            GameObject NewUI = Instantiate(UIPrefab) as GameObject;
            
            CurrentPrefab = NewUI;
            // Instantiate runs the new copy's Awake at once, so GetInstance already returns the
            // new copy's UIPrefabExists here.
            UIPrefabExists SP = UIPrefabExists.GetInstance();
            SP.MakeLoadingScreenActive();
        }
    }
    
    public void DestroyUI()
    {
        if (CurrentPrefab!=null)
        {
            EZAnimator.instance.StopAll();
            
            CurrentPrefab.SetActiveRecursively(false);
            DestroyImmediate(CurrentPrefab);
            CurrentPrefab=null;
        }
    }
    
    public static UIManager GetInstance()
    {
        if (Instance == null)
        {
            Instance = FindObjectOfType(typeof(UIManager)) as UIManager;
        }
        return Instance;
    }
    
    public ConversationPanel GetConversationPanel()
    {   
        ConversationPanel P = ConversationPanel.GetInstance();
        if (P==null)
        {
            Debug.LogWarning("No ConversationPanel in scene - Instantiating UI prefab.");
            GameObject NewUI = Instantiate(UIPrefab) as GameObject;
            // Outside play mode, each panel's setup is run by calling its EditorAwake directly,
            // with HotspotPanel's EditorStart after its EditorAwake.
            if (!Application.isPlaying)
            {
                LoadingScreen LS = (LoadingScreen)NewUI.GetComponentInChildren(typeof(LoadingScreen));
                LS.EditorAwake();
                
                LoadSavePanel LSP = (LoadSavePanel)NewUI.GetComponentInChildren(typeof(LoadSavePanel));
                LSP.EditorAwake();
                
                InventoryPanel IP = (InventoryPanel)NewUI.GetComponentInChildren(typeof(InventoryPanel));
                IP.EditorAwake();
                HotspotPanel HP = (HotspotPanel)NewUI.GetComponentInChildren(typeof(HotspotPanel));
                HP.EditorAwake();
                HP.EditorStart();
                
                RadialMenuPanel RMP = (RadialMenuPanel)NewUI.GetComponentInChildren(typeof(RadialMenuPanel));
                RMP.EditorAwake();
                
                UserInterfaceCamera UC = (UserInterfaceCamera)NewUI.GetComponentInChildren(typeof(UserInterfaceCamera));
                UC.EditorAwake();
            }
            // The panel is looked up again from the new copy; if it is still missing, an error is
            // logged and null is returned.
            ConversationPanel CP = ConversationPanel.GetInstance();
            if (CP==null)
            {
                Debug.LogError("Instantiating UI failed!");
            }
            return CP;
        }
        return P;
    }
    
}
