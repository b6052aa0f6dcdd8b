/*
 * Configuration section for the issue service that holds the collection of issue ids to ignore.
 * Open reads the section through the given configuration manager. Create registers a new, empty
 * section under the same name. Both reject a null manager.
 */
using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Diagnostics
{
	public class IssueServiceConfigurationSection : ConfigurationSection
	{
		public const string ConfigurationSectionName = "brarebex.evdador.issueService";

		public static IssueServiceConfigurationSection Open(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
				throw new ArgumentNullException(nameof(configurationManager));

			return configurationManager.GetSection<IssueServiceConfigurationSection>(ConfigurationSectionName);
		}

		public static IssueServiceConfigurationSection Create(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
				throw new ArgumentNullException(nameof(configurationManager));

			var result = new IssueServiceConfigurationSection();
			configurationManager.CreateSection(ConfigurationSectionName, result);

			return result;
		}

		/// <summary>
		/// There is no setter; entries are changed through the returned collection.
		/// </summary>
		[ConfigurationProperty("issuesToIgnore")]
		public IssueReferenceConfigurationElementCollection IssuesToIgnore => (IssueReferenceConfigurationElementCollection)base["issuesToIgnore"];
	}
}
