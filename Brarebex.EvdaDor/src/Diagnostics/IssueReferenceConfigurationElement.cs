/*
 * Config element that names one issue by its id attribute.
 */
using System.Configuration;

namespace Brarebex.EvdaDor.Diagnostics
{
	public class IssueReferenceConfigurationElement : ConfigurationElement
	{
		[ConfigurationProperty("id")]
		public string Id
		{
			get => (string)base["id"];
			set => base["id"] = value;
		}
	}
}
