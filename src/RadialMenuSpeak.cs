/*
 * Relays a press on this radial menu button to the panel's speak trigger after clearing its hover
 * look; hover is tracked always but shown only while enabled.
 */
using UnityEngine;

public class RadialMenuSpeak : RadialMenuButton
{
    protected RadialMenuPanel RadialMenu;
    
    public void SetMenu(RadialMenuPanel P)
    {
        RadialMenu = P;
    }
    
    void OnPress(bool IsDown)
    {
        if (bEnabled && IsDown)
        {		
            DoHover(false);
            RadialMenu.TriggerSpeak();
        }
    }
    
    void OnHover(bool IsOver)
    {
        bMouseOver = IsOver;
        if (bEnabled)
        {
            DoHover(IsOver);
        }
    }
   
}
