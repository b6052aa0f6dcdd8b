using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///		Defines all available content filter actions.
	/// </summary>
	public sealed class ContentFilterActionsConfigurationElement : ExportableConfigurationElement
	{
		/// <summary>
		///		Configuration of the SMTP content filter actions.
		/// </summary>
		[ConfigurationProperty("smtpContentFilterActions")]
		public SmtpContentFilterActionConfigurationElementCollection SmtpContentFilterActions
		{
			// These are read through base; they refer to the same property store as this[...].
			get { return (SmtpContentFilterActionConfigurationElementCollection)base["smtpContentFilterActions"]; }
		}

		/// <summary>
		///		Configuration of the Web Portal content filter actions.
		/// </summary>
		[ConfigurationProperty("webPortalContentFilterActions")]
		public WebPortalContentFilterActionConfigurationElementCollection WebPortalContentFilterActions
		{
			get { return (WebPortalContentFilterActionConfigurationElementCollection)base["webPortalContentFilterActions"]; }
		}
	}
}
