using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///    Defines a mail address pattern that is used to check if a recipient is allowed.
	/// </summary>
	public sealed class AllowedMailAddressConfigurationElement : ConfigurationElement
	{
		/// <summary>
		///    Gets or sets the pattern for a local mail address that is allowed.
		/// </summary>
		[ConfigurationProperty("addressPattern")]
		public string AddressPattern
		{
			get { return (string)this["addressPattern"]; }
			set { this["addressPattern"] = value; }
		}
	}
}
