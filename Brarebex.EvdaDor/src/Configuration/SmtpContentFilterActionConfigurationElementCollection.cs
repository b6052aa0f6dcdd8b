using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Items are written as "smtpAction" elements instead of the default "add".
	/// </summary>
	[ConfigurationCollection(typeof(SmtpContentFilterActionConfigurationElement), AddItemName = "smtpAction")]
	public class SmtpContentFilterActionConfigurationElementCollection : ConfigurationElementCollection<SmtpContentFilterActionConfigurationElement, string>
	{
		/// <summary>
		/// Returns the key of the <see cref="SmtpContentFilterActionConfigurationElement"/>.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The key of the role.</returns>
		protected override object GetElementKey(SmtpContentFilterActionConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Actions are keyed by Name from the base class, so two SMTP actions with the same
			// name cannot coexist.
			return element.Name;
		}
	}
}
