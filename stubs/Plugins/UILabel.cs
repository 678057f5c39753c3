// Replaces NGUI's UILabel widget (Tasharen Entertainment's NGUI plug-in): a line of text in a font,
// wrapped at lineWidth pixels. The renderer is a plain stand-in, so the label only holds its text.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    
    //! wrap width in pixels (the label's scale is the font size)
    public int lineWidth;
    
    public UIFont font;
    
    //! the label's own transform
    public Transform cachedTransform
    {
        get { return transform; }
    }
}
