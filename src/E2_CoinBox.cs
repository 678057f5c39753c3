/*
 * At scene setup, when the phone box is flagged as destroyed, moves and turns this object to fixed
 * local values in place of its scene placement. Otherwise it stays where the scene put it.
 */
using UnityEngine;

//! Coinbox, starts off stupid, ends in the pavement
public class E2_CoinBox : MonoBehaviour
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
            transform.localPosition = new Vector3(4.97068f, 0.1511747f, -3.218217f);
            // Euler angles past 360 wrap around, so these values act as their equivalents modulo
            // 360.
            transform.localRotation = Quaternion.Euler(361.2562f, -630, -810);
        }
    }
}
