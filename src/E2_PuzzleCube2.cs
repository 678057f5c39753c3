/*
 * At every scene setup, enables the renderer and then deactivates the object. OnDisable then
 * removes the listener, so the object appears only after something else reactivates it.
 */
using UnityEngine;

//! the 3D Puzzle Cube
public class E2_PuzzleCube2 : MonoBehaviour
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
        renderer.enabled = true;
        gameObject.SetActive(false);
    }

    
}
