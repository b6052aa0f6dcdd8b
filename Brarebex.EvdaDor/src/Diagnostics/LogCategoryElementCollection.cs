/*
 * Collection of log category elements keyed by category name, which matches the key flag on Name.
 */
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Diagnostics
{
	[ConfigurationCollection(typeof(LogCategoryElement))]
	public sealed class LogCategoryElementCollection : ConfigurationElementCollection<LogCategoryElement, string>
	{
		protected override object GetElementKey(LogCategoryElement element)
		{
			return element.Name;
		}
	}
}
