using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///    Defines a collection of <see cref="AllowedMailAddressConfigurationElement"/>.
	/// </summary>
	[ConfigurationCollection(typeof(AllowedMailAddressConfigurationElement), AddItemName = "allow")]
	public sealed class AllowedMailAddressConfigurationElementCollection : ConfigurationElementCollection<AllowedMailAddressConfigurationElement, string>
	{
		/// <summary>
		///    Returns the key for the configured element.
		/// </summary>
		/// <param name="element"></param>
		protected override object GetElementKey(AllowedMailAddressConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// The pattern is the key, so adding the same pattern twice counts as a duplicate
			// entry.
			return element.AddressPattern;
		}
	}
}
