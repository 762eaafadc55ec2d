using UnityEngine;

public static partial class Scenes
{
    /// <summary>The Game scene's space side: a space tile with a few stars of the first mission groups.</summary>
    private static void BuildSpace(GameController game)
    {
    }
}
