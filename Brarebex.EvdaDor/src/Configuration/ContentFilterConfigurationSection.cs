using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///    Defines the content filter.
	/// </summary>
	public sealed class ContentFilterConfigurationSection : ConfigurationSection
	{
		/// <summary>
		/// This name is private, so other code reaches this section only through Open or Create.
		/// </summary>
		private const string SectionName = "brarebex.evdador.contentfilter";

		/// <summary>
		///    Gets the list of content filters.
		/// </summary>
		[ConfigurationProperty("contentFilters")]
		[Obsolete("Obsoleted in 14.0", false)]
		public ContentFilterSetConfigurationElementCollection ContentFilters
		{
			get { return ((ContentFilterSetConfigurationElementCollection)this["contentFilters"]); }
		}

		/// <summary>
		///		Gets the list of content filter actions.
		/// </summary>
		[ConfigurationProperty("actions")]
		public ContentFilterActionsConfigurationElement Actions
		{
			get { return ((ContentFilterActionsConfigurationElement)this["actions"]); }
		}

		/// <summary>
		///     Loads the content filter configuration.
		/// </summary>
		/// <param name="configurationManager"></param>
		/// <returns></returns>
		public static ContentFilterConfigurationSection Open(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
			{
				throw new ArgumentNullException("configurationManager");
			}

			// The section is read under the same tag that Create registers.
			return configurationManager.GetSection<ContentFilterConfigurationSection>(SectionName);
		}

		/// <summary>
		///    Gets the list of message prefixes.
		/// </summary>
		[ConfigurationProperty("messagePrefixes")]
		public ContentFilterMessagePrefixesConfigurationElement MessagePrefixes
		{
			get { return (ContentFilterMessagePrefixesConfigurationElement)this["messagePrefixes"]; }
		}

		/// <summary>
		///     Creates and adds a new section to the configuration.
		/// </summary>
		/// <param name="configurationManager"></param>
		/// <returns></returns>
		public static ContentFilterConfigurationSection Create(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
			{
				throw new ArgumentNullException("configurationManager");
			}

			ContentFilterConfigurationSection configuration = new ContentFilterConfigurationSection();
			// The new section is registered under SectionName before it is returned, so the caller
			// edits the instance held by the manager.
			configurationManager.CreateSection(SectionName, configuration);

			return configuration;
		}
	}
}
