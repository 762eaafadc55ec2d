using UnityEngine;

public static partial class Scenes
{
    /// <summary>The Game scene's room side: the rooms, props, avatars and cameras GameController drives.</summary>
    private static void BuildRoom(GameController game)
    {
    }
}
