using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Configuration section for EvdaDor archives.
	/// </summary>
	public sealed class ArchiveConfigurationSection : ConfigurationSection
	{
		// ReSharper disable once InconsistentNaming
		private const string SectionName = "brarebex.evdador.archiving";

		/// <summary>
		/// Opens the configuration for reading.
		/// </summary>
		/// <param name="configurationManager">The configuration manager to work on.</param>
		/// <returns>The configuration element.</returns>
		public static ArchiveConfigurationSection Open(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
			{
				throw new ArgumentNullException("configurationManager");
			}

			// Open reads an existing section; Create registers a new one under the same fixed
			// name.
			return configurationManager.GetSection<ArchiveConfigurationSection>(SectionName);
		}

		/// <summary>
		/// Creates the configuration section.
		/// </summary>
		/// <param name="configurationManager">The configuration manager to work on.</param>
		/// <returns>The created configuration element.</returns>
		public static ArchiveConfigurationSection Create(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
			{
				throw new ArgumentNullException("configurationManager");
			}

			ArchiveConfigurationSection section = new ArchiveConfigurationSection();
			configurationManager.CreateSection(SectionName, section);
			return section;
		}

		/// <summary>
		/// Gets the archive connection configurations.
		/// </summary>
		[ConfigurationProperty("connections")]
		public ArchiveConnectionConfigurationElementCollection Connections
		{
			get
			{
				// The collection creates connection subtypes from their element names
				// "fileSystem", "d3Archive" and "mailbox".
				return (ArchiveConnectionConfigurationElementCollection)this["connections"];
			}
		}

		/// <summary>
		/// Gets the file system archive cleanup config.
		/// </summary>
		[ConfigurationProperty("fileSystemArchiveCleanup")]
		public FileSystemArchiveCleanupConfigurationElement FileSystemArchiveCleanup
		{
			get
			{
				return (FileSystemArchiveCleanupConfigurationElement)this["fileSystemArchiveCleanup"];
			}
		}

		/// <summary>
		/// Gets a collection of additional header fields.
		/// </summary>
		[ConfigurationProperty("additionalHeaderFields")]
		public HeaderFieldConfigurationElementCollection AdditionalHeaderFields
		{
			get
			{
				return (HeaderFieldConfigurationElementCollection)this["additionalHeaderFields"];
			}
		}
	}
}
