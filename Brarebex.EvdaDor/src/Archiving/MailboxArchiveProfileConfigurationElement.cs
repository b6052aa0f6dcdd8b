using System;
using System.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents a profile that forwards emails to an archive mailbox.
	/// </summary>
	[Serializable]
	public sealed class MailboxArchiveProfileConfigurationElement : SimpleArchiveProfileConfigurationElement
	{
		/// <summary>
		/// Gets or sets the mail address to forward the emails to.
		/// </summary>
		[ConfigurationProperty("mailAddress")]
		public string MailAddress
		{
			get { return (string)this["mailAddress"]; }
			set { this["mailAddress"] = value; }
		}

		/// <inheritdoc />
		public override string ConfigurationElementName => "mailboxProfile";
	}
}
