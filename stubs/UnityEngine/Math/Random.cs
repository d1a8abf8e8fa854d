// Stand-in for the Unity engine (UnityEngine.dll): Random, with Unity's ranges (int max exclusive, float max inclusive).
namespace UnityEngine;

public static class Random
{
    static System.Random rnd = new System.Random();
    static int s = System.Environment.TickCount;
    public static int seed { get => s; set { s = value; rnd = new System.Random(value); } }
    // 0..1, both ends included.
    public static float value => rnd.Next(0, (1 << 24) + 1) / (float)(1 << 24);
    public static float Range(float min, float max) => min + (max - min) * value;
    public static int Range(int min, int max) =>
        min == max ? min : min < max ? rnd.Next(min, max) : rnd.Next(max + 1, min + 1);
}
