using System;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// A role connection that is reached over HTTPS.
	/// </summary>
	public interface IHttpConnectionConfiguration
	{
		/// <summary>
		/// Gets the base address of the role's API.
		/// </summary>
		Uri ApiEndpointBaseUrl { get; }
	}
}
