/*
 * Swings the door on open and close messages by animating a relative Y rotation of -85 or +85
 * degrees over 0.5 s with cubic easing. Both moves are relative, so repeated opens or repeated
 * closes keep adding to the angle. The left and right arrow keys trigger the same moves.
 */
using UnityEngine;

public class StallDoor : MonoBehaviour
{
    void OnEnable()
    {
        Messenger<bool>.AddListener(MessengerMessageType.OpenStallDoor, OpenNow);
        Messenger<bool>.AddListener(MessengerMessageType.CloseStallDoor, CloseNow);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener(MessengerMessageType.OpenStallDoor, OpenNow);
        Messenger<bool>.RemoveListener(MessengerMessageType.CloseStallDoor, CloseNow);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            OpenNow(true);
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            CloseNow(false);
        }
    }

    void OpenNow(bool B)
    {
        AnimateRotation.Do(gameObject, EZAnimation.ANIM_MODE.By, new Vector3(0.0f, -85.0f, 0.0f),
                           new EZAnimation.Interpolator(EZAnimation.cubicInOut), 0.5f);
    }

    void CloseNow(bool B)
    {
        AnimateRotation.Do(gameObject, EZAnimation.ANIM_MODE.By, new Vector3(0.0f, 85.0f, 0.0f),
                           new EZAnimation.Interpolator(EZAnimation.cubicInOut), 0.5f);

    }

}
