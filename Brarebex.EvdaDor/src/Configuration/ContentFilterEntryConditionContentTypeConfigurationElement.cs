using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// A content condition content type entry.
	/// </summary>
	[Obsolete("Obsoleted in 14.0", false)]
	public class ContentFilterEntryConditionContentTypeConfigurationElement : ExportableConfigurationElement
	{
		/// <summary>
		/// Gets or sets the content type definition.
		/// </summary>
		[ConfigurationProperty("value")]
		public string Value
		{
			get { return (string)this["value"]; }
			set { this["value"] = value; }
		}
	}
}
