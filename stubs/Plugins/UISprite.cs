// Replaces NGUI's UISprite widget (Tasharen Entertainment's NGUI plug-in): a sprite of the
// interface. The renderer is a plain stand-in, so the widget draws nothing; the game only turns its
// object on and off and moves, turns and scales its transform.
using UnityEngine;

public class UISprite : MonoBehaviour
{
}
