using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{

	/// <summary>
	/// Represents the update channel configuration
	/// </summary>
	public sealed class UpdateChannelConfigurationElement : ConfigurationElement
	{
		/// <summary>
		/// Gets or sets the fast channel setting
		/// </summary>
		[ConfigurationProperty("isFastChannelActive")]
		public bool IsFastChannelActive
		{
			get
			{
				// A missing attribute reads as false, because no default value is declared.
				return (bool)base["isFastChannelActive"];
			}
			set
			{
				base["isFastChannelActive"] = value;
			}
		}
	}
}
