namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Callbacks that are invoked when a nearby endpoint is found or lost.
    /// </summary>
    public interface IDiscoveryListener
    {
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// A lost endpoint arrives as its ID only, while a found one carries full EndpointDetails.
        /// </summary>
        void OnEndpointLost(string lostEndpointId);
    }

    /// <summary>
    /// Every callback names the remote endpoint by its string ID.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Invoked when an endpoint sends a byte payload message.
        /// </summary>
        void OnMessageReceived(string remoteEndpointId, byte[] data,
            bool isReliableMessage);

        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
