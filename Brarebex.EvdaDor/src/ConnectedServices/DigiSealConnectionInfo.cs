using System;

namespace Brarebex.EvdaDor.ConnectedServices
{
	/// <summary>
	/// Contains the connection information to use for the digiseal service.
	/// </summary>
	[Serializable]
	public sealed class DigiSealConnectionInfo
	{
		/// <summary>
		/// Gets or sets the server host name to connect to the digiseal service.
		/// </summary>
		public string HostName { get; set; }

		/// <summary>
		/// Gets or sets the port to use to connect to the digiseal service.
		/// </summary>
		public int Port { get; set; }
	}
}
