using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Represents a set of <see cref="WebPortalMachineKeysConfigurationElement"/> objects.
	/// </summary>
	[ConfigurationCollection(typeof(WebPortalMachineKeysConfigurationElement), AddItemName = "role")]
	public sealed class WebPortalMachineKeysConfigurationElementCollection : ConfigurationElementCollection<WebPortalMachineKeysConfigurationElement, string>
	{
		/// <summary>
		/// Returns the key of the <see cref="WebPortalMachineKeysConfigurationElement"/>.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The key of the role.</returns>
		protected override object GetElementKey(WebPortalMachineKeysConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Keyed by the machine id string, so each machine can have only one entry; the item
			// element name is "role".
			return element.Id;
		}
	}
}
