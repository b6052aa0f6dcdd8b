namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///		Defines an http provider that connects to CM Telecom.
	/// </summary>
	public class CmTelecomHttpTextMessageProviderConfigurationElement : HttpTextMessageProviderConfigurationElement
	{
		/// <summary>
		/// This is the element name used to read and write this provider in the configuration.
		/// </summary>
		internal const string ElementName = "cmTelecom";

		/// <summary>
		///		Returns the name of the element.
		/// </summary>
		public override string ConfigurationElementName
		{
			get { return ElementName; }
		}
	}
}
