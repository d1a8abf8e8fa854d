// The scenes of the build, registered with the engine stand-in: scene 0, the menu, and one scene for each level scene
// that the shipped packsInformation.xml names.
using UnityEngine;

public static class Scenes
{
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        Host.RegisterScene(0, "Menu", MenuScene.Build);
        LevelScenes.Register(1);
    }

    /// <summary>The start of the player: the scenes are known and scene 0 is loaded.</summary>
    public static void Start()
    {
        Register();
        Host.LoadScene(0);
        Host.Frame();
    }
}
