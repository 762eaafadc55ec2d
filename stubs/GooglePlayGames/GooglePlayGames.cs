// Stand-in for the Google Play Games plugin types that the game's copied BasicApi files name.
namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
        Success = 1
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails
    {
    }
}
