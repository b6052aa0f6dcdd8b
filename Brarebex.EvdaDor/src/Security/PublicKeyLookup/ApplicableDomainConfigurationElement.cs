using System.Configuration;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
	/// <summary>
	/// Represents a mapping from a mail address domain to a EvdaDor domain.
	/// </summary>
	public class ApplicableDomainConfigurationElement : ConfigurationElement
	{
		/// <summary>
		/// Gets or sets the domain name for e-mail addresses.
		/// </summary>
		[ConfigurationProperty("match", IsKey = true, IsRequired = true)]
		public string Match
		{
			// Serves as the collection key, so two entries with the same match value conflict with
			// each other.
			get => (string)this["match"];
			set => this["match"] = value;
		}
	}
}
