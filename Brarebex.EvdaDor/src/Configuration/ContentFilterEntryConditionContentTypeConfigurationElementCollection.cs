using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// A collection of content condition content type entries,
	/// </summary>
	[ConfigurationCollection(typeof(ContentFilterEntryConditionContentTypeConfigurationElement), AddItemName = "contentType")]
	[Obsolete("Obsoleted in 14.0", false)]
	public class ContentFilterEntryConditionContentTypeConfigurationElementCollection : ConfigurationElementCollection<ContentFilterEntryConditionContentTypeConfigurationElement, string>
	{
		/// <summary>
		///    Returns the key for the configured element.
		/// </summary>
		/// <param name="element"></param>
		protected override object GetElementKey(ContentFilterEntryConditionContentTypeConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// The content type string is the key, so a repeated value counts as a duplicate.
			return element.Value;
		}
	}
}
