/*
 * On each camera-flash message, a coroutine waits the message's value in seconds and then plays
 * both particle systems. Overlapping messages each start their own coroutine.
 */
using UnityEngine;
using System.Collections;


public class E2_CameraFlash : MonoBehaviour {

    public ParticleSystem P1;
    public ParticleSystem P2;

    //! register with flash on or off
    void OnEnable()
    {
        Messenger<float>.AddListener(MessengerMessageType.CameraFlash, Flash);
    }

    void OnDisable()
    {
        Messenger<float>.RemoveListener(MessengerMessageType.CameraFlash, Flash);
    }

    void Flash(float f)
    {
        StartCoroutine(FlashLater(f));
    }

    IEnumerator FlashLater(float Delay)
    {
        yield return new WaitForSeconds(Delay);

        P1.Play();
        P2.Play();
    }
}
