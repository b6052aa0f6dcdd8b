using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents the configuration of all permitted client certificates for a web service.
	/// </summary>
	[ConfigurationCollection(typeof(PermittedClientCertificateElement))]
	public sealed class PermittedClientCertificateElementCollection : ConfigurationElementCollection<PermittedClientCertificateElement, string>
	{
		/// <summary>
		/// When overridden in a derived class, gets the element key for a specified configuration element.
		/// </summary>
		/// <returns>An <see cref="T:System.Object" /> that acts as the key for the specified <see cref="T:System.Configuration.ConfigurationElement" />.</returns>
		/// <param name="element">The <see cref="T:System.Configuration.ConfigurationElement" /> to return the key for.</param>
		protected override object GetElementKey(PermittedClientCertificateElement element)
		{
			// Keying by the upper-cased combination treats entries that differ only in letter case
			// as the same element. It also lets one subject appear with several thumbprints.
			return element.Key;
		}
	}
}
