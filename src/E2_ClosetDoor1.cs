/*
 * At scene setup, turns this door to its open angle, but only when the save data has both the
 * unstuck and open flags set. Otherwise the door keeps its scene rotation.
 */
using UnityEngine;

//! the Closet T1 Door
public class E2_ClosetDoor1 : MonoBehaviour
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
                transform.rotation = Quaternion.Euler(0, 114.2748f, 0);
            }
        }
    }
}
