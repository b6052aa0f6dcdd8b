namespace Brarebex.EvdaDor.ProxySystem
{
	/// <summary>
	/// A mail the gateway relays, as far as its header fields are concerned.
	/// </summary>
	public interface IRelayInfo
	{
		/// <summary>
		/// Gets a value indicating whether the header of the mail has been received and can be read.
		/// </summary>
		bool AreHeadersAvailable { get; }

		/// <summary>
		/// Gets the value of the first header field named <paramref name="name"/>.
		/// </summary>
		bool TryGetHeaderValue(string name, out string value);
	}
}
