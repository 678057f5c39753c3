//! the messages that game objects send each other through Messenger<T>
public enum MessengerMessageType
{
    InitialSceneSetupBegin,
    InitialSceneSetupEnd,
    PauseGame,
    ResumeGame,
    NewGameCameraSet,
    ResolutionChanged,
    CameraFlash,
    OpenBedsideDrawer,
    CloseBedsideDrawer,
    OpenStallDoor,
    CloseStallDoor,
    EngagePatriotmobile,
    DisengagePatriotmobile,
    OpeningRootMenu,
    ClosingRootMenu,
    TaskScreenOpens,
    TaskScreenCloses,
    GameObjectDisabled
}
