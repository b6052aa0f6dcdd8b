using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents the names of header fields, each in a <see cref="StringConfigurationElement"/>.
	/// </summary>
	[ConfigurationCollection(typeof(StringConfigurationElement))]
	public sealed class HeaderFieldConfigurationElementCollection : ConfigurationElementCollection<StringConfigurationElement, string>
	{
		/// <summary>
		/// Returns the header field name of an element.
		/// </summary>
		protected override object GetElementKey(StringConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			return element.Value;
		}
	}
}
