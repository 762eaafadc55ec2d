using System.Collections.Generic;
using System;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Event visibility.
    /// </summary>
    public enum EventVisibility : int
    {
        /// <summary>
        /// Values start at 1, so default(EventVisibility) is 0 and names no member.
        /// </summary>
        Hidden = 1,
        Revealed = 2,
    }
    /// <summary>
    /// IncrementEvent takes a uint, so an event count can only grow; a negative step cannot be
    /// passed. Results of the two fetches arrive only through their callbacks.
    /// </summary>
    public interface IEventsClient {
        /// <summary>
        /// Retrieves all the events that the currently signed-in player is joined.
        /// <param name="source"> Where to pull the data from if it's local.</param>
        /// <param name="callback"> The action to be called on completion, with Response
        /// Status indicating what happened, valid even if 0 events were returned.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches an event with the specified ID for the currently signed in account.
        /// <param name="eventId">ID of the event.</param>
        /// <param name="source">Where to fetch the data from if it's local.</param>
        /// <param name="callback">The function to be called on completion with the
        /// response status of the call and the event.</param>
        /// </summary>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the value of the specified event by the specified amount. May
        /// not be called by games that do not have access to testing or release
        /// binaries (for example, Android library projects). The event must be a
        /// valid event that's currently incrementable (not hidden) for the increment
        /// to take effect.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
