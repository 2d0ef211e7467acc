// Registers the two scenes with the engine stand-in, in build order.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene("MainMenu", MainMenuScene.Build);
        EngineHost.RegisterScene("Game", GameScene.Build);
    }
}
