// Registers the project's scenes with the engine host: the game's (GameScene) and the SDK
// samples' (SdkScenes). A scene name that is not registered loads empty.
using UnityEngine;

public static partial class Scenes
{
    public static void RegisterAll()
    {
        RegisterGame();
        RegisterSdk();
    }
}
