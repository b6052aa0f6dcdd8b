using System;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
	/// <summary>
	/// Represents a connection to the EBCA Directory.
	/// </summary>
	[Serializable]
	public sealed class EuropeanBridgeCAConnection : PublicKeyConnection
	{
		/// <summary>
		/// Creates a new <see cref="EuropeanBridgeCAConnection"/> instance.
		/// </summary>
		public EuropeanBridgeCAConnection()
		{ }
	}
}
