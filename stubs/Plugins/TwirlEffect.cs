// Replaces Unity's Standard Assets image effect TwirlEffect: the renderer is a plain stand-in, so
// the effect only holds its setting (the twirl angle in degrees) and its enabled state.
using UnityEngine;

public class TwirlEffect : MonoBehaviour
{
    public float angle;
}
