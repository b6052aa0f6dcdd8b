using System.Configuration;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Both megabyte and percent warning thresholds exist; their combination is decided by the
	/// caller.
	/// </summary>
	public class HddThresholdsConfigurationElement : ConfigurationElement
	{
		/// <summary>
		/// The free space on a disk where a warning is thrown
		/// </summary>
		[ConfigurationProperty("warningFreeSpaceMb", DefaultValue = 1_000)]
		public int WarningFreeSpaceMb
		{
			// The default warning is at 1000 MB free, above the default critical level of 500 MB.
			get => (int)base["warningFreeSpaceMb"];
			set => base["warningFreeSpaceMb"] = value;
		}

		/// <summary>
		/// The free space on a disk in percent where a warning is thrown
		/// </summary>
		[ConfigurationProperty("warningFreeSpacePercent", DefaultValue = 20)]
		public int WarningFreeSpacePercent
		{
			get => (int)base["warningFreeSpacePercent"];
			set => base["warningFreeSpacePercent"] = value;
		}

		/// <summary>
		/// The free space on a disk where a critical warning is thrown and the services will be stopped
		/// </summary>
		[ConfigurationProperty("criticalFreeSpaceMb", DefaultValue = 500)]
		public int CriticalFreeSpaceMb
		{
			get => (int)base["criticalFreeSpaceMb"];
			set => base["criticalFreeSpaceMb"] = value;
		}
	}
}
