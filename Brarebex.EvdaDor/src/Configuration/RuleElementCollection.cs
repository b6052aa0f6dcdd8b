using Brarebex.Configuration;

using System;
using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// A collection of <see cref="RuleConfigurationElement"/>s.
	/// </summary>
	[ConfigurationCollection(typeof(RuleConfigurationElement))]
	public sealed class RuleElementCollection : ConfigurationElementCollection<RuleConfigurationElement, Guid>
	{
		/// <summary>
		/// Returns the key of the <see cref="RuleConfigurationElement"/>.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The key of the rule.</returns>
		protected override object GetElementKey(RuleConfigurationElement element)
		{
			// Rules are keyed by Guid, so renaming a rule or changing its index does not change
			// its identity in the collection.
			return element.Id;
		}

		/// <summary>
		/// Gets or sets a flag indicating if the spam confidence filter for the spam operator was activated.
		/// </summary>
		[ConfigurationProperty("migratedTo32GuardsFilter", DefaultValue = false)]
		public bool MigratedTo32GuardsFilter
		{
			get
			{
				return (bool)this["migratedTo32GuardsFilter"];
			}
			set
			{
				this["migratedTo32GuardsFilter"] = value;
			}
		}

		/// <summary>
		/// Fires if an unrecognized attribute is deserialized. Allows custom attributes from external utilities to 
		/// pass without an exception.
		/// </summary>
		/// <param name="name">The attribute name.</param>
		/// <param name="value">The attribute value.</param>
		/// <returns>False if an exception should be thrown. Otherwise true.</returns>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			// The attribute is accepted but its value is discarded; it is never written back when
			// the collection is saved.
			if (name == "migratedToV10")
			{
				//
				// Compatibility with the dashboard plugin that uses this attribute in the rules element
				//
				return true;
			}
			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}
	}
}
