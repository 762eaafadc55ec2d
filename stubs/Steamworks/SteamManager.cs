// Stand-in for Steamworks.NET's SteamManager sample script (global namespace). The stand-in client
// of Steamworks.cs is always up for the session; it offers no ownership or licence check, and none
// is passed or faked here (the game's SteamChecker only places the SteamManager prefab).
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized
    {
        get { return true; }
    }
}
