/*
 * Relays a press on this radial menu button to the panel's use trigger after clearing its hover
 * look; hover is tracked always but shown only while enabled.
 */
using UnityEngine;

public class RadialMenuUse : RadialMenuButton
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
            RadialMenu.TriggerUse();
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
