// A plain stand-in for Unity's scene manager: the host lists the scenes in build order, each a method that
// makes its objects; a scene asked for loads at the next frame (Engine.Step).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
}

public static class SceneManager
{
    internal static List<Action> scenes = new();
    internal static int active, next = -1;
    public static int sceneCountInBuildSettings => scenes.Count;
    public static Scene GetActiveScene() => new() { buildIndex = active };
    public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;
}
