namespace GameAnalyticsSDK
{
	/// <summary>
	/// Platforms enum is used to define which operating system is running on the device 
	/// </summary>
	public enum GAPlatform
	{
		/// <summary>
		/// None/unknown operating system
		/// </summary>
		None,

		/// <summary>
		/// Apples iOS operating system
		/// </summary>
		iOS,

		/// <summary>
		/// Googles Android operating system
		/// </summary>
		Android
	}
	
	/// <summary>
	/// Platforms enum is used to define which operating system is running on the device 
	/// </summary>
	public enum GAPlatformSignUp
	{	
		/// <summary>
		/// Apples iOS operating system
		/// </summary>
		iOS,

		/// <summary>
		/// Googles Android operating system
		/// </summary>
		Android
	}
}
