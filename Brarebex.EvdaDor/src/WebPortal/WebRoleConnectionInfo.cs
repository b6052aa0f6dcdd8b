using Brarebex.EvdaDor.Configuration;
using Brarebex.EvdaDor.Security.Storage;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// Serializable class that holds the information for configuring a Web Portal instance to use thhe storage account and
	/// Service Bus configured for the EvdaDor.
	/// </summary>
	public class WebRoleConnectionInfo
	{

		/// <summary>
		/// Gets the Service Bus connection info.
		/// </summary>
		public WebRoleConnectionConfigurationElement Connection { get; }

		/// <summary>
		/// Gets the storage connection info.
		/// </summary>
		public LargeFileStorageConfigurationElement Storage { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="WebRoleConnectionInfo"/> class using the given <see cref="Connection"/>
		/// and <see cref="Storage"/> information.
		/// </summary>
		/// <param name="connection">The Service Bus connection info.</param>
		/// <param name="storage">The storage connection info.</param>
		public WebRoleConnectionInfo(WebRoleConnectionConfigurationElement connection, LargeFileStorageConfigurationElement storage)
		{
			// Both values are stored as passed; null is not rejected.
			Connection = connection;
			Storage = storage;
		}
	}
}
