using System.Net.Http;

namespace Brarebex;

/// <summary>
/// Provides a way to create http clients based on a users proxy configuration.
/// </summary>
public interface IToolHttpClientFactory
{
	/// <summary>
	/// Provides a new instance of HttpClient
	/// </summary>
	/// <returns>a new <see cref="HttpClient"/></returns>
	HttpClient CreateHttpClient();
}
