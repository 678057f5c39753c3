/*
 * Spins the blades 1000 degrees per second around their forward axis. It also swings the cage
 * around its up axis at 25 degrees per second, reversing direction once the accumulated arc passes
 * plus or minus 45 degrees.
 */
using UnityEngine;

//! Mel's little desk fan
public class E2_DeskFan : MonoBehaviour
{
    public Transform Blades;
    public Transform Cage;

    private float Arc;
    private float MaxArc = 45.0f;
    private float MinArc = -45.0f;
    private float ArcChange = 25.0f; 


    void Update()
    {
        Blades.transform.Rotate(Vector3.forward,1000.0f * Time.deltaTime);

        float Amt = ArcChange * Time.deltaTime;
        Arc += Amt;
        
        if (Arc > MaxArc || Arc < MinArc)
        {
            ArcChange = -ArcChange;
        }

        Cage.transform.Rotate(Vector3.up, Amt);
    }

}
