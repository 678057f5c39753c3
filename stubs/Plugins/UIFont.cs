// Replaces NGUI's UIFont (Tasharen Entertainment's NGUI plug-in): a font with plain metrics of its
// own, every glyph GlyphAdvance wide and every line LineHeight high, in font units (a label's scale
// turns them into pixels). It wraps text at spaces and measures printed text.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle
    {
        None,
    }
    
    //! width of each character, in font units
    public float GlyphAdvance = 0.5f;
    
    //! height of each line, in font units
    public float LineHeight = 1.0f;
    
    /// <summary>
    /// Breaks the text at spaces so that each line fits maxWidth (a word wider than that keeps a
    /// line of its own), keeping at most maxLines lines and as many as fit maxHeight. Returns
    /// false when lines had to be dropped.
    /// </summary>
    public bool WrapText(string text, out string final, float maxWidth, float maxHeight, int maxLines)
    {
        List<string> Lines = new List<string>();
        string Line = "";
        
        foreach (string Word in text.Split(' '))
        {
            string Longer = Line + " " + Word;
            if (Line.Length == 0)
            {
                Line = Word;
            }
            else if (Longer.Length * GlyphAdvance <= maxWidth)
            {
                Line = Longer;
            }
            else
            {
                Lines.Add(Line);
                Line = Word;
            }
        }
        Lines.Add(Line);
        
        int MaxCount = Math.Min(maxLines, (int)(maxHeight / LineHeight));
        bool bFitted = Lines.Count <= MaxCount;
        if (!bFitted)
        {
            Lines.RemoveRange(MaxCount, Lines.Count - MaxCount);
        }
        
        final = string.Join("\n", Lines);
        return bFitted;
    }
    
    /// <summary>
    /// Size of the printed text in font units: the width of its longest line, the height of all
    /// its lines.
    /// </summary>
    public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle style)
    {
        string[] Lines = text.Split('\n');
        int Longest = 0;
        foreach (string Line in Lines)
        {
            Longest = Math.Max(Longest, Line.Length);
        }
        return new Vector2(Longest * GlyphAdvance, Lines.Length * LineHeight);
    }
}
