using System;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents a set of <see cref="SimpleArchiveProfileConfigurationElement"/> objects.
	/// </summary>
	public sealed class ArchiveProfileConfigurationElementCollection : DynamicConfigurationElementCollection<SimpleArchiveProfileConfigurationElement, string>
	{
		static ArchiveProfileConfigurationElementCollection()
		{
			// These are the profile element names stored in the files; they must stay in step with
			// the profile types.
			RegisterType<FileSystemArchiveProfileConfigurationElement>("fileSystemProfile");
			RegisterType<D3ArchiveProfileConfigurationElement>("d3Profile");
			RegisterType<MailboxArchiveProfileConfigurationElement>("mailboxProfile");
		}

		/// <summary>
		/// Returns the key of the <see cref="SimpleArchiveProfileConfigurationElement"/>.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The key of the profile.</returns>
		protected override object GetElementKey(SimpleArchiveProfileConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Profiles are keyed by name within their connection, so the same name may appear in
			// different connections.
			return element.Name;
		}
	}
}
