using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents a set of <see cref="ArchiveConnectionConfigurationElement"/> objects.
	/// </summary>
	[ConfigurationCollection(typeof(ArchiveConnectionConfigurationElement))]
	public sealed class ArchiveConnectionConfigurationElementCollection : DynamicConfigurationElementCollection<ArchiveConnectionConfigurationElement, string>
	{
		static ArchiveConnectionConfigurationElementCollection()
		{
			// These element names are stored in the files; renaming one stops existing connections
			// of that type from loading.
			RegisterType<FileSystemArchiveConfigurationElement>("fileSystem");
			RegisterType<D3ArchiveConnectionConfigurationElement>("d3Archive");
			RegisterType<MailboxArchiveConnectionConfigurationElement>("mailbox");
		}

		/// <summary>
		/// Returns the key of the <see cref="ArchiveConnectionConfigurationElement"/>.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>The key of the profile.</returns>
		protected override object GetElementKey(ArchiveConnectionConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Connections are keyed by name, so names must be unique within the section.
			return element.Name;
		}
	}
}
