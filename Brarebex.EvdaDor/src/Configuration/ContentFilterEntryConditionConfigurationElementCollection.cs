using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///    Defines a collection of file conditions.
	/// </summary>
	[ConfigurationCollection(typeof(ContentFilterEntryConditionConfigurationElement), AddItemName = "condition")]
	[Obsolete("Obsoleted in 14.0", false)]
	public class ContentFilterEntryConditionConfigurationElementCollection : ConfigurationElementCollection<ContentFilterEntryConditionConfigurationElement, string>
	{
		/// <summary>
		///    Returns the key for the configured element.
		/// </summary>
		/// <param name="element"></param>
		protected override object GetElementKey(ContentFilterEntryConditionConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Conditions are keyed by their combined field values, so two identical conditions
			// collide as duplicates.
			return element.GetKey();
		}
	}
}
