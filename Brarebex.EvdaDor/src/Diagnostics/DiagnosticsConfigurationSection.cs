using System;

using System.Configuration;

using Brarebex.Configuration;
using Brarebex.EvdaDor.Diagnostics;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Represents the diagnostics area in the local configuration file.
	/// </summary>
	public sealed class DiagnosticsConfigurationSection : ConfigurationSection
	{
		/// <summary>
		/// Name of the configuration section in the configuration file.
		/// </summary>
		public const string SectionName = "brarebex.evdador.diagnostics";

		/// <summary>
		/// 1048576 bytes, which is 1 MiB.
		/// </summary>
		private const long DefaultMaxLogFileSizeValue = 1048576;

		/// <summary>
		/// Maximum file size of a log file. After reaching this maximum size, the current log file will be
		/// moved by the ".old" extension and a new file will be created.
		/// </summary>
		[ConfigurationProperty("maxDebugLogSize", IsRequired = false, DefaultValue = DefaultMaxLogFileSizeValue)]
		public long MaxDebugLogSize
		{
			// The value is read as a long, so it must match the long default above.
			get => (long)base["maxDebugLogSize"];
			set => base["maxDebugLogSize"] = value;
		}

		/// <summary>
		/// Filename of the log file for logging empty mimes or XmlMessages for testing purposes. If this property is
		/// empty, only logging to a memory buffer is used.
		/// </summary>
		[ConfigurationProperty("debugLogFilename", IsRequired = false)]
		public string LogFile
		{
			// The attribute name is debugLogFilename, which differs from the property name.
			get => (string)base["debugLogFilename"];
			set => base["debugLogFilename"] = value;
		}

		/// <summary>
		/// Directory to drop empty mimes or XmlMessages for testing purposes.
		/// </summary>
		[ConfigurationProperty("debugDropDirectory", IsRequired = false)]
		public string DebugDropDirectory
		{
			get => (string)base["debugDropDirectory"];
			set => base["debugDropDirectory"] = value;
		}

		/// <summary>
		/// Enables or disables trace output.
		/// </summary>
		[ConfigurationProperty("isTraceOutputEnabled", DefaultValue = false, IsRequired = false)]
		public bool IsTraceOutputEnabled
		{
			get => (bool)base["isTraceOutputEnabled"];
			set => base["isTraceOutputEnabled"] = value;
		}

		[ConfigurationProperty("logCategories")]
		public LogCategoryElementCollection LogCategories
		{
			get => (LogCategoryElementCollection)base["logCategories"];
			set => base["logCategories"] = value;
		}

		/// <summary>
		/// The attribute is spelled healtMonitoring, and existing files use this name, so renaming
		/// it breaks them.
		/// </summary>
		[ConfigurationProperty("healtMonitoring")]
		public HealthMonitoringConfigurationElement HealtMonitoring
		{
			get => (HealthMonitoringConfigurationElement)base["healtMonitoring"];
			set => base["healtMonitoring"] = value;
		}

		/// <summary>
		/// Started from the local configuration of all log files after this time
		/// the logging is automatically deactivated.
		/// </summary>
		[ConfigurationProperty("autoDisableTime", IsRequired = false)]
		public DateTime? AutoDisableTime
		{
			// Null means that no automatic deactivation time is set.
			get => (DateTime?)base["autoDisableTime"];
			set => base["autoDisableTime"] = value;
		}

		/// <summary>
		/// Opens the diagnostics area from the management console's local configuration file.
		/// </summary>
		/// <param name="configurationManager">An implementation of <see cref="IConfigurationManager"/> used to open
		/// the file.</param>
		/// <returns>An instance of <see cref="DiagnosticsConfigurationSection"/></returns>
		public static DiagnosticsConfigurationSection Open(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
				throw new ArgumentNullException(nameof(configurationManager));

			// The configuration manager resolves the section by its name; this method adds no
			// creation fallback.
			return configurationManager.GetSection<DiagnosticsConfigurationSection>(SectionName);
		}

		/// <summary>
		/// Occurs when the <see cref="ConfigurationSection"/> object encounters an unrecognized attribute while deserializing
		/// the configuration section. Since the debug log type is deprecated, there is no need to check the result value.
		/// </summary>
		/// <param name="name">The name of the unrecognized attribute.</param>
		/// <param name="value">The value of the unrecognized attribute. </param>
		/// <returns>The method returns <see langword="true"/> to indicate that the attribute deserialization succeeds.
		/// </returns>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			// This attribute is accepted and dropped, so older files that contain it still load
			// instead of failing as unrecognized.
			if (name == "debugLogType")
			{
				return true;
			}

			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}

		/// <summary>
		/// Creates diagnostics area. Prefer <see cref="Open(Brarebex.Configuration.IConfigurationManager)"/>.
		/// </summary>
		/// <param name="configurationManager">An implementation of <see cref="IConfigurationManager"/> used to open
		/// the file.</param>
		/// <returns>An instance of <see cref="DiagnosticsConfigurationSection"/></returns>
		public static DiagnosticsConfigurationSection Create(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
				throw new ArgumentNullException(nameof(configurationManager));

			var result = new DiagnosticsConfigurationSection();
			// Registers the new section under the same name that Open reads.
			configurationManager.CreateSection(SectionName, result);

			return result;
		}
	}
}
