using System.Diagnostics.CodeAnalysis;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where to pull information from if it's stored locally.
    /// </summary>
    public enum DataSource {
		    /// <summary>
		    /// Read info from local cached copy, fallback to server.
		    /// </summary>
			ReadCacheOrNetwork,
			/// <summary>
			/// Read info only from server.
			/// </summary>
			ReadNetworkOnly
	}
}
