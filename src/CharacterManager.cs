using UnityEngine;

//! a singleton holding the scene's characters
public class CharacterManager : MonoBehaviour
{
    static CharacterManager Instance;

    public Character[] Characters;

    void Awake()
    {
        Instance = this;
    }

    public static CharacterManager GetInstance()
    {
        return Instance;
    }

    //! the scene's character of that type, null if there is none
    public Character GetCharacter(PublicConstants.Character C)
    {
        foreach (Character Ch in Characters)
        {
            if (Ch.CharacterType == C)
            {
                return Ch;
            }
        }
        return null;
    }
}
