using System;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Contains configuration properties for <see cref="WhateverMobileTextMessageProvider"/>.
	/// </summary>
	[Serializable]
	public sealed class WhateverMobileTextMessageProviderConfigurationElement : HttpTextMessageProviderConfigurationElement
	{
		internal const string ElementName = "whateverMobile";

		/// <summary>
		/// Gets the name of the configuration element.
		/// </summary>
		public override string ConfigurationElementName
		{
			// This element name is registered with the text message provider collection.
			get { return ElementName; }
		}
	}
}
