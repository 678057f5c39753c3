using UnityEngine;

//! the root of the main menu; InGame marks a UI prefab built for use in game
public class MainMenuRoot : MonoBehaviour
{
    public bool InGame;
}
