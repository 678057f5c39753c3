using UnityEngine;

//! a singleton holding the current save, which it applies to the scene when it starts
public class SaveGameManager : MonoBehaviour
{
    static SaveGameManager Instance;

    //! a new game unless a save is loaded into it
    protected SaveGameData CurrentData = new SaveGameData();

    //! return the Instance
    public static SaveGameManager GetInstance()
    {
        if (Instance == null)
        {
            Debug.Log("**Warning** No SaveGameManager Instance exists!");
            Instance = FindObjectOfType(typeof (SaveGameManager)) as SaveGameManager;
        }

        return Instance;
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Scene objects listen from OnEnable, so by Start they all hear the setup: Begin restores
    /// them from the save, End follows once all have.
    /// </summary>
    void Start()
    {
        Messenger<bool>.Broadcast(MessengerMessageType.InitialSceneSetupBegin, true);
        Messenger<bool>.Broadcast(MessengerMessageType.InitialSceneSetupEnd, true);
    }

    //! access the current save
    public SaveGameData GetCurrentData()
    {
        return CurrentData;
    }
}
