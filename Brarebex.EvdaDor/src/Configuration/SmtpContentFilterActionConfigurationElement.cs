using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Represents a configuration element that contains all additional content filter actions
	/// </summary>
	public sealed class SmtpContentFilterActionConfigurationElement : ContentFilterActionConfigurationElement
	{
		/// <summary>
		/// Gets or sets the action enum of actions that is applicable for the smtp mail flow
		/// </summary>
		[ConfigurationProperty("actionType")]
		public ServiceConfiguration.SmtpContentFilterActionType ActionType
		{
			get
			{
				return (ServiceConfiguration.SmtpContentFilterActionType)this["actionType"];
			}
			set
			{
				this["actionType"] = value;
			}
		}

		/// <summary>
		/// Gets or sets a flag that indicates if the attachment password is send when the mail is marked as potential phish
		/// </summary>
		[ConfigurationProperty("isAttachmentPasswordRequired")]
		public bool IsAttachmentPasswordRequired
		{
			get
			{
				return (bool)this["isAttachmentPasswordRequired"];
			}
			set
			{
				this["isAttachmentPasswordRequired"] = value;
			}
		}
	}
}
