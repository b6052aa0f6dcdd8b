using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///    Defines an associated owned domain.
	/// </summary>
	public sealed class AssociatedOwnedDomainConfigurationElement : ExportableConfigurationElement
	{
		/// <summary>
		///     Gets or sets the name of the domain.
		/// </summary>
		[ConfigurationProperty("name")]
		public string Name
		{
			// The name is the collection key, so each domain may appear only once.
			get { return (string)this["name"]; }
			set { this["name"] = value; }
		}
	}
}
