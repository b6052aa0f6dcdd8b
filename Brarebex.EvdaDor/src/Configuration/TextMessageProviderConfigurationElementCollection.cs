using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Represents a set of <see cref="T:TextMessageProviderConfigurationElement"/>s.
	/// </summary>
	[ConfigurationCollection(typeof(TextMessageProviderConfigurationElement))]
	public sealed class TextMessageProviderConfigurationElementCollection : Brarebex.Configuration.DynamicConfigurationElementCollection<TextMessageProviderConfigurationElement, string>
	{
		static TextMessageProviderConfigurationElementCollection()
		{
			// The types must be registered before any element of this collection is read, because
			// the element name chooses which provider type gets created.
			RegisterTypes();
		}

		/// <summary>
		/// Returns the key of the element.
		/// </summary>
		/// <param name="element">The element to query.</param>
		/// <returns>The key of the element.</returns>
		protected override object GetElementKey(TextMessageProviderConfigurationElement element)
		{
			// Providers are keyed by their name, not by their element name, so two providers of
			// the same type are allowed as long as their names differ.
			return element.Name;
		}

		/// <summary>
		/// Registers all known instances of <see cref="TextMessageProviderConfigurationElement"/>.
		/// </summary>
		private static void RegisterTypes()
		{
			RegisterType<WhateverMobileTextMessageProviderConfigurationElement>(WhateverMobileTextMessageProviderConfigurationElement.ElementName);
			RegisterType<TynTecHttpTextMessageProviderConfigurationElement>(TynTecHttpTextMessageProviderConfigurationElement.ElementName);
			// These two use literal element names; changing a literal stops existing entries from
			// loading.
			RegisterType<AnySmsHttpTextMessageProviderConfigurationElement>("anySms");
			RegisterType<CmTelecomHttpTextMessageProviderConfigurationElement>("cmTelecom");
		}
	}
}
