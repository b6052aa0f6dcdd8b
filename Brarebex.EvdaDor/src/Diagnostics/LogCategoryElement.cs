/*
 * Configuration element for one log category: the required name is its key, and debug logging
 * stays off unless enabled.
 */
using System.Configuration;

namespace Brarebex.EvdaDor.Diagnostics
{
	public sealed class LogCategoryElement : ConfigurationElement
	{
		[ConfigurationProperty("name", IsRequired = true, IsKey = true)]
		public string Name
		{
			get => (string)base["name"];
			set => base["name"] = value;
		}

		[ConfigurationProperty("isDebugLogEnabled", IsRequired = false, DefaultValue = false)]
		public bool IsDebugLogEnabled
		{
			get => (bool)base["isDebugLogEnabled"];
			set => base["isDebugLogEnabled"] = value;
		}
	}
}
