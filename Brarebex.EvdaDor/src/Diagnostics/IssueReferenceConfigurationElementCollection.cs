/*
 * Collection of issue reference elements, added with the item name "issue" and keyed by each
 * element's id.
 */
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Diagnostics
{
	[ConfigurationCollection(typeof(IssueReferenceConfigurationElement), AddItemName = "issue")]
	public class IssueReferenceConfigurationElementCollection : ConfigurationElementCollection<
		IssueReferenceConfigurationElement, string>
	{
		protected override object GetElementKey(IssueReferenceConfigurationElement element)
		{
			return element.Id;
		}
	}
}
