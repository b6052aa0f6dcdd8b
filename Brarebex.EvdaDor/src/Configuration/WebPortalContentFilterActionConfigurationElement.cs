using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Represents a configuration element that contains all additional content filter actions
	/// </summary>
	public sealed class WebPortalContentFilterActionConfigurationElement : ContentFilterActionConfigurationElement
	{
		/// <summary>
		/// Gets or sets the action enum of actions that is applicable for the web portal mail flow
		/// </summary>
		[ConfigurationProperty("actionType")]
		public ServiceConfiguration.WebPortalContentFilterActionType ActionType
		{
			get
			{
				// Same "actionType" attribute as the SMTP variant, but with an enum type specific
				// to the web portal.
				return (ServiceConfiguration.WebPortalContentFilterActionType)this["actionType"];
			}
			set
			{
				this["actionType"] = value;
			}
		}
	}
}
