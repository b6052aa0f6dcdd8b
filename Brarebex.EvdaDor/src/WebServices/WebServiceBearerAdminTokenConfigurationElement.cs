/*
 * Configuration element with one optional value attribute, which holds the web services' static
 * bearer admin token.
 */
using System.Configuration;

namespace Brarebex.EvdaDor.WebServices
{
	public class WebServiceBearerAdminTokenConfigurationElement : ConfigurationElement
	{
		[ConfigurationProperty("value", IsRequired = false)]
		public string Value
		{
			get { return (string)this["value"]; }
			set { this["value"] = value; }
		}
	}
}
