// Stand-in for Cinema Director's event argument and revert types (namespace CinemaDirector), which
// the game's copied interface files name.
using System;

namespace CinemaDirector
{
    public class CutsceneEventArgs : EventArgs
    {
    }

    public class ShotEventArgs : EventArgs
    {
    }

    public struct RevertInfo
    {
    }
}
