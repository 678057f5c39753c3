/*
 * Keeps one shared instance that owns the game's cameras and tracks which one is current. Wake
 * runs from Awake, or lazily from GetInstance. It disables every listed camera, then enables only
 * Main and its audio listener. SetCurrentCamera disables the previous camera, enables the new one
 * and broadcasts it. Pause and resume messages switch the current camera's Vignetting effect on
 * and off.
 */
using UnityEngine;

//! a singleton holding all the cameras
public class CameraManager : MonoBehaviour
{

    static CameraManager Instance;

    public  GameCamera[] Cams;
    public  GameCamera Main;

    protected GameCamera Current;

    //! return the Instance
    public  static CameraManager GetInstance()
    {
        if (Instance == null)
        {
            Debug.Log("**Warning** No CameraManager Instance exists!");
            // When no instance has registered yet, the first CameraManager found in the scene is
            // woken here, so callers that run before its Awake still get a set-up object.
            Instance = FindObjectOfType(typeof (CameraManager)) as CameraManager;
            Instance.Wake();
        }

        return Instance;
    }

    void Wake()
    {
        Instance = this;

        Current = Main;

        foreach (GameCamera C in Cams)
        {
            // Each listed camera is woken before it is disabled. Main is woken only if it also
            // appears in Cams, because Enable does nothing until Wake has found a Camera.
            C.Wake();
            C.Disable();
        }

        Current.Enable();
        Current.EnableListener();
    }

    // Awake is called once only
    void Awake()
    {
        Wake();
    }

    //! monitor pausing
    void OnEnable()
    {
        Messenger<bool>.AddListener(MessengerMessageType.PauseGame, OnPauseGame);
        Messenger<bool>.AddListener(MessengerMessageType.ResumeGame, OnResumeGame);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener(MessengerMessageType.PauseGame, OnPauseGame);
        Messenger<bool>.RemoveListener(MessengerMessageType.ResumeGame, OnResumeGame);
    }

    void OnPauseGame(bool b)
    {
        Vignetting V = Current.GetComponent<Vignetting>();

        if (V == null)
        {
            Debug.LogError("No Vignetting Component on current camera : " + Current.gameObject.name);
            return;
        }

        // The vignette serves as the paused look: it goes on at pause and off at resume, and only
        // on the camera that is current at that moment.
        V.enabled = true;
    }

    void OnResumeGame(bool b)
    {
        Vignetting V = Current.GetComponent<Vignetting>();

        if (V == null)
        {
            Debug.LogError("No Vignetting Component on current camera : " + Current.gameObject.name);
            return;
        }


        V.enabled = false;
    }

    //! access current
    public GameCamera GetCurrentCamera()
    {
        return Current;
    }

    public GameCamera GetCamera(string CamName)
    {
        foreach (GameCamera GC in Cams)
        {
            // Cameras are matched by GameObject name. The first match wins, and null means no
            // camera has that name.
            if (GC.name == CamName)
            {
                return GC;
            }
        }

        return null;
    }

    public void SetCurrentCamera(GameCamera C)
    {
        // remove old one
        if (Current != null)
        {
            Current.Disable();
        }

        // set new
        Current = C;
        Current.Enable();
        // Listeners are told about the new camera only after it has been enabled.
        Messenger<GameCamera>.Broadcast(MessengerMessageType.NewGameCameraSet, Current);
    }
    
}
