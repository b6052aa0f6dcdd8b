using System;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Contains configuration properties for <see cref="TynTecHttpTextMessageProvider"/>.
	/// </summary>
	[Serializable]
	public sealed class TynTecHttpTextMessageProviderConfigurationElement : HttpTextMessageProviderConfigurationElement
	{
		internal const string ElementName = "tynTec";

		/// <summary>
		/// Gets the name of the configuration element.
		/// </summary>
		public override string ConfigurationElementName
		{
			// This element name is registered with the text message provider collection and must
			// match the element name used in existing files.
			get { return ElementName; }
		}
	}
}
