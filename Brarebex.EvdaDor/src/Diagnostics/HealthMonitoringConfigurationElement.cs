/*
 * Groups the CPU and disk threshold elements under one health monitoring node; each property reads
 * or writes its child element by attribute name.
 */
using System.Configuration;

namespace Brarebex.EvdaDor.Diagnostics
{
	public class HealthMonitoringConfigurationElement : ConfigurationElement
	{
		[ConfigurationProperty("cpuThresholds")]
		public CpuTresholdsConfigurationElement CpuThresholds
		{
			get => (CpuTresholdsConfigurationElement)base["cpuThresholds"];
			set => base["cpuThresholds"] = value;
		}

		[ConfigurationProperty("hddThresholds")]
		public HddThresholdsConfigurationElement HddThresholds
		{
			get => (HddThresholdsConfigurationElement)base["hddThresholds"];
			set => base["hddThresholds"] = value;
		}
	}
}
