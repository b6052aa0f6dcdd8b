using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///		Defines an http provider that connects to anySMS.
	/// </summary>
	public sealed class AnySmsHttpTextMessageProviderConfigurationElement : HttpTextMessageProviderConfigurationElement
	{
		/// <summary>
		/// This is the element name used to read and write this provider in the configuration.
		/// </summary>
		internal const string ElementName = "anySms";

		/// <summary>
		///		Gets or sets the gateway.
		/// </summary>
		[ConfigurationProperty("gateway", IsRequired = true)]
		public int Gateway
		{
			// IsRequired makes loading fail when the gateway attribute is absent.
			get { return (int)this["gateway"]; }
			set { this["gateway"] = value; }
		}

		/// <summary>
		///		Returns the name of the element.
		/// </summary>
		public override string ConfigurationElementName
		{
			get { return ElementName; }
		}
	}
}
