/*
 * Spins this object 5 degrees around its Y axis every frame, so its speed rises and falls with the
 * frame rate.
 */
using UnityEngine;

public class BankFan : MonoBehaviour
{
    public enum FanMode {
        Normal
    }

    protected FanMode Mode;

    void Update()
    {
        transform.Rotate(new Vector3(0,5,0));
    }


}
