// The level scenes that the shipped packsInformation.xml names, each small and built in code: a level of the
// PlayerController game, or (scene names starting "Sytatro") a level of the Sytatro game.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public static partial class LevelScenes
{
    /// <summary>Registers a builder for every SceneName in the data, from build index first on.</summary>
    public static void Register(int first)
    {
        var doc = XDocument.Load(Path.Combine(Application.dataPath, "Resources", "packsInformation.xml"));
        int index = first;
        foreach (var name in doc.Descendants("SceneName").Select(e => e.Value).Distinct())
        {
            string scene = name;
            Host.RegisterScene(index++, scene, () => { if (scene.StartsWith("Sytatro")) BuildSytatro(scene); else BuildLevel(scene); });
        }
    }
}
