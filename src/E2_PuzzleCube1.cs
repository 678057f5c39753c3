/*
 * At every scene setup, hides the renderer but keeps the object active. The object stays in the
 * scene and keeps its message listener while it is invisible.
 */
using UnityEngine;

//! the 3D Puzzle Cube
public class E2_PuzzleCube1 : MonoBehaviour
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
        renderer.enabled = false;
        gameObject.SetActive(true);
    }

    
}
