/*
 * At scene setup, hides the booth when the save data marks the phone box as destroyed. Otherwise
 * it places the booth at a fixed local position, so its location never depends on where the scene
 * left it.
 */
using UnityEngine;

//! the phone booth
public class E2_PhoneBooth : MonoBehaviour
{
    void OnEnable()
    {
        Messenger<bool>.AddListener(MessengerMessageType.InitialSceneSetupBegin, SetupScene);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener(MessengerMessageType.InitialSceneSetupBegin, SetupScene);
    }

    void SetupScene(bool b)
    {
        SaveGameData Data = SaveGameManager.GetInstance().GetCurrentData();

        if (Data.GetFlag(PublicConstants.EpisodeFlag.E2_PhoneBoxDestroyed))
        {
            gameObject.SetActive(false);
        }
        else
        {
            transform.localPosition = new Vector3(4.40683f,0.0f,-3.14659f);
        }
    }
}
