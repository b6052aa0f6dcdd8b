using System.Configuration;


namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Values outside the validator ranges are rejected when the configuration is read or written.
	/// </summary>
	public class CpuTresholdsConfigurationElement : ConfigurationElement
	{
		/// <summary>
		/// The percentage of CPU usage for showing a warning
		/// </summary>
		[ConfigurationProperty("warningLevel", DefaultValue = 70)]
		[IntegerValidator( MinValue = 50, MaxValue = 99 )]
		public int WarningLevel
		{
			// The default warning level is 70 percent, below the default critical level of 90.
			get => (int)base["warningLevel"];
			set => base["warningLevel"] = value;
		}

		/// <summary>
		/// The percentage of CPU usage for showing an error and to stop service
		/// </summary>
		[ConfigurationProperty("criticalLevel", DefaultValue = 90)]
		[IntegerValidator( MinValue = 70, MaxValue = 99 )]
		public int CriticalLevel
		{
			// The ranges overlap, so a critical level below the warning level is not rejected
			// here.
			get => (int)base["criticalLevel"];
			set => base["criticalLevel"] = value;
		}
	}
}
