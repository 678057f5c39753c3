// Replaces Unity's Standard Assets image effect Vignetting: the renderer is a plain stand-in, so
// the effect is only switched on and off (its enabled state).
using UnityEngine;

public class Vignetting : MonoBehaviour
{
}
