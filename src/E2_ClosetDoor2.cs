/*
 * At scene setup, when the closet is flagged as unstuck, sets this door's Y rotation to one angle
 * if the open flag is set and to another if it is not. While the closet is still stuck, the scene
 * rotation is left unchanged.
 */
using UnityEngine;

//! the Closet T2 Door
public class E2_ClosetDoor2 : MonoBehaviour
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
        
        if (Data.GetFlag(PublicConstants.EpisodeFlag.E2_ClosetUnstuck))
        {
            if (Data.GetFlag(PublicConstants.EpisodeFlag.E2_ClosetOpen))
            {
                transform.rotation = Quaternion.Euler(0, -98.57233f, 0);
            }
            else
            {
                // This closed angle is applied only once the closet is unstuck.
                transform.rotation = Quaternion.Euler(0, 348.9606f, 0);
            }
        }
    }
}
