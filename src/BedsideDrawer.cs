/*
 * Slides a drawer between a closed and an open position when open and close messages arrive. At
 * scene setup it snaps the drawer open when the save flag is set. Open or Close sets the mode and
 * resets the timer. Update then advances the timer each frame and tweens the position. Once Length
 * passes, Finish snaps the drawer to the end point and clears the mode.
 */
using UnityEngine;

//! the bedside drawer
public class BedsideDrawer : MonoBehaviour
{
    protected enum ModeType
    {
        None,
        Open,
        Close
    };

    protected const float Length = 1.5f;

    Vector3 ClosedPosition;
    Vector3 OpenPosition;
    
    protected ModeType Mode;
    protected float fTime;

    void Awake()
    {
        ClosedPosition = transform.position;
        // The starting transform is taken as closed, and the open point is 0.35 units further
        // along world X.
        OpenPosition = transform.position + new Vector3(0.35f,0.0f,0.0f);
    }

    void SetupScene(bool b)
    {
        SaveGameData Data = SaveGameManager.GetInstance().GetCurrentData();
        
        if (Data.GetFlag(PublicConstants.EpisodeFlag.E2_BedsideDrawerOpen))
        {
            transform.position = OpenPosition;
        }
    }

    void OnEnable()
    {
        Messenger<bool>.AddListener(MessengerMessageType.InitialSceneSetupBegin, SetupScene);
        Messenger<bool>.AddListener(MessengerMessageType.OpenBedsideDrawer, Open);
        Messenger<bool>.AddListener(MessengerMessageType.CloseBedsideDrawer, Close);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener(MessengerMessageType.InitialSceneSetupBegin, SetupScene);
        Messenger<bool>.RemoveListener(MessengerMessageType.OpenBedsideDrawer, Open);
        Messenger<bool>.RemoveListener(MessengerMessageType.CloseBedsideDrawer, Close);
    }

    void Open(bool b)
    {
        Mode = ModeType.Open;
        fTime = 0.0f;
    }

    void Close(bool b)
    {
        Mode = ModeType.Close;
        fTime = 0.0f;
    }

    void Update()
    {
        if (Mode != ModeType.None)  // Playing
        {
            fTime += Time.deltaTime;

            // Past Length, the drawer is placed exactly on its end point and the mode returns to
            // None, so Update stops moving it.
            if (fTime > Length)
            {
                fTime = Length;
                Finish();
            }
            else
            {
                // Movement waits 0.75 s and then runs over the last 0.75 s of the 1.5 s Length. At
                // fTime 0.5, Tween is 0; at 1.125 it is 0.5; at 1.5 it is 1.
                float Tween = Mathf.Max(0.0f, fTime - 0.75f) / 0.75f;
                UpdatePosition(Tween);
            }

            
        }
    }

    void UpdatePosition(float Tween)
    {
        if (Mode == ModeType.Open)
        {
            transform.position = Vector3.Lerp(ClosedPosition, OpenPosition, Tween);
        }

        // Closing always lerps from OpenPosition, so the drawer is placed at the open point as
        // soon as closing begins and stays there through the delay.
        if (Mode == ModeType.Close)
        {
            transform.position = Vector3.Lerp(OpenPosition, ClosedPosition, Tween);
        }
    }

    void Finish()
    {
        if (Mode == ModeType.Open)
        {
            transform.position = OpenPosition;
        }

        if (Mode == ModeType.Close)
        {
            transform.position = ClosedPosition;
        }

        Mode = ModeType.None;
    }


}
