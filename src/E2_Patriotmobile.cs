/*
 * Drives a vehicle's engage and disengage sequence from messages. Engage and Disengage set a
 * pending flag and, outside the cave variant, play the "Take 001" clip forward or backward. Update
 * spins the wheels every frame, with their speed following the clip's progress while a change is
 * pending. When the clip reaches its end or its start, Update completes the change, sets bEngaged,
 * and starts or stops the particle systems. In the cave variant, scene setup hides the object and
 * its hotspot until the save data marks the vehicle as owned.
 */
using UnityEngine;

//! the Patriotmobile
public class E2_Patriotmobile : MonoBehaviour
{

    protected bool bEngaged;
    protected bool bDisengaging;
    protected bool bEngaging;

    public bool bCave;

    public Vector3 WheelSpeed;
    protected Vector3 CurrentWheelSpeed;

    public ParticleSystem[] PSystems;
    public GameObject[] Wheels;

    protected AnimationState AnimState;

    void OnEnable()
    {
        Messenger<bool>.AddListener(MessengerMessageType.EngagePatriotmobile, Engage);
        Messenger<bool>.AddListener(MessengerMessageType.DisengagePatriotmobile, Disengage);
        Messenger<bool>.AddListener(MessengerMessageType.InitialSceneSetupBegin, SetupScene);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener(MessengerMessageType.EngagePatriotmobile, Engage);
        Messenger<bool>.RemoveListener(MessengerMessageType.DisengagePatriotmobile, Disengage);
        Messenger<bool>.RemoveListener(MessengerMessageType.InitialSceneSetupBegin, SetupScene);
    }

    public void SetupScene(bool b)
    {
        if (bCave == true)
        {
            SaveGameData Data = SaveGameManager.GetInstance().GetCurrentData();
            bool bReady = Data.GetFlag(PublicConstants.EpisodeFlag.E2_HaveAPatriotmobile);

            if (bReady == false)
            {
                Hotspot ThisHotspot = HotspotManager.GetInstance().GetHotspot("Heartmobile_Hotspot");
                // The hotspot is found by its name and disabled before this object is deactivated.
                ThisHotspot.DisableHotspot(false);
                gameObject.SetActive(false);
            }
        }
    }

    public void Engage(bool b)
    {
        bEngaging = true;

        if (bCave == false)
        {
            // CrossFadeQueued returns the clip state used to track progress. Time is reset so that
            // engaging always plays from the start.
            AnimState = animation.CrossFadeQueued("Take 001");
            AnimState.time = 0;
            AnimState.speed = 1;
        }


    }

    public void Disengage(bool b)
    {

        bDisengaging = true;

        if (bCave == false)
        {
            AnimState = animation.CrossFadeQueued("Take 001");
            // Disengaging plays the same clip in reverse from its end, so progress runs from 1
            // down to 0.
            AnimState.time = AnimState.length;
            AnimState.speed = -1;
        }
    }

    void FinishEngaging()
    {
        bEngaging = false;
        bEngaged = true;
        foreach (ParticleSystem P in PSystems)
        {
            P.Play();
        }
    }

    void FinishDisengaging()
    {
        bDisengaging = false;
        bEngaged = false;
        foreach (ParticleSystem P in PSystems)
        {
            P.Stop();
        }
    }

    void UpdateWheels()
    {
        if (bEngaging || bDisengaging)
        {
            if (AnimState != null)
            {
                // Wheel speed follows clip progress, so the wheels speed up while engaging and
                // slow down while disengaging. In a 2 s clip, time 1 gives Alph 0.5 and half of
                // WheelSpeed.
                float Alph = AnimState.time / AnimState.length;
                CurrentWheelSpeed = Vector3.Lerp(Vector3.zero,WheelSpeed,Alph);
            }
            else
            {
                // With no clip state, as in the cave variant, the wheels turn at full speed while
                // a change is pending.
                CurrentWheelSpeed = WheelSpeed;
            }
        }
        else if (bEngaged)
        {
            CurrentWheelSpeed = WheelSpeed;
        }
        else
        {
            CurrentWheelSpeed = Vector3.zero;
        }

        foreach (GameObject Wheel in Wheels)
        {
            Wheel.transform.Rotate(CurrentWheelSpeed * Time.deltaTime);
        }
   
    }

    void Update()
    {
        UpdateWheels();

        if (bEngaging)
        {
            if (AnimState != null)
            {
                if (AnimState.time >= AnimState.length)
                {
                    FinishEngaging();
                }
            }
            else
            {
                // Without a clip state, the change completes on the first Update after the
                // message.
                FinishEngaging();
            }
        }

        if (bDisengaging)
        {
            if (AnimState != null)
            {
                // Reverse playback counts as finished at 0.01 s or below rather than at exactly
                // zero.
                if (AnimState.time <= 0.01)
                {
                    FinishDisengaging();
                }
            }
            else
            {
                FinishDisengaging();
            }
        }

        // The P key switches between engaged and disengaged directly, without going through the
        // messages.
        if (Input.GetKeyDown(KeyCode.P))
        {
            if (bEngaged)
            {
                Disengage(true);
            }
            else
            {
                Engage(true);
            }
        }
    
    }

}
