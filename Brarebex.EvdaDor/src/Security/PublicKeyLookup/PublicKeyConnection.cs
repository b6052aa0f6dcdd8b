using System;
using System.Runtime.Serialization;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
	/// <summary>
	/// Defines a base class for all serializable public key lookup providers.
	/// </summary>
	[Serializable]
	[KnownType(typeof(SecardeoConnection))]
	[KnownType(typeof(GenericLdapConnection))]
	[KnownType(typeof(EuropeanBridgeCAConnection))]
	public abstract class PublicKeyConnection
	{
		/// <summary>
		/// Gets or sets the unique identifier of this connection.
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Gets or sets the friendly name for this connection.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The host name for the remote public key lookup provider.
		/// </summary>
		public string HostName { get; set; }

		/// <summary>
		/// Gets or sets the TCP/IP port of the remote public key lookup provider.
		/// </summary>
		public int? Port { get; set; }
	}
}
