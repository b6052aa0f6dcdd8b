using System;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents an archive connection that forwards emails to mailboxes.
	/// </summary>
	[Serializable]
	public sealed class MailboxArchiveConnectionConfigurationElement : ArchiveConnectionConfigurationElement
	{
		/// <inheritdoc />
		public override string ConfigurationElementName => "mailbox";
	}
}
