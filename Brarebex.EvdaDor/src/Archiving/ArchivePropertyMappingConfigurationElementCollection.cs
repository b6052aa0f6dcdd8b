using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents a collection of configuration property objects.
	/// </summary>
	[ConfigurationCollection(typeof(ArchivePropertyMappingConfigurationElement), AddItemName = "property")]
	public sealed class ArchivePropertyMappingConfigurationElementCollection : ConfigurationElementCollection<ArchivePropertyMappingConfigurationElement, string>
	{
		/// <summary>
		/// Returns the key of an <see cref="ArchivePropertyMappingConfigurationElement"/>.
		/// </summary>
		/// <param name="element">The configuration element.</param>
		/// <returns>The gateway role property.</returns>
		protected override object GetElementKey(ArchivePropertyMappingConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Keyed by the gateway role property, so each gateway property maps to at most one
			// archive property.
			return element.GatewayRoleProperty;
		}
	}
}
