using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Items are written as "webPortalAction" elements.
	/// </summary>
	[ConfigurationCollection(typeof(WebPortalContentFilterActionConfigurationElement), AddItemName = "webPortalAction")]
	public class WebPortalContentFilterActionConfigurationElementCollection : Brarebex.Configuration.ConfigurationElementCollection<WebPortalContentFilterActionConfigurationElement, string>
	{
		/// <summary>
		/// Returns the key of the <see cref="WebPortalContentFilterActionConfigurationElement"/>.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The key of the role.</returns>
		protected override object GetElementKey(WebPortalContentFilterActionConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Keyed by Name, so names must be unique within the web portal actions.
			return element.Name;
		}
	}
}
