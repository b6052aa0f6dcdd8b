using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
	/// <summary>
	/// A collection of <see cref="SmarthostDispatcherConfigurationElement"/>.
	/// </summary>
	[ConfigurationCollection(typeof(SmarthostDispatcherConfigurationElement), AddItemName = "smartHostDispatcher")]
	public sealed class SmartHostConfigurationCollection : ConfigurationElementCollection<SmarthostDispatcherConfigurationElement, string>
	{
		/// <summary>
		/// Returns the element key for <paramref name="element" />.
		/// </summary>
		protected override object GetElementKey(SmarthostDispatcherConfigurationElement element)
		{
			// Host and port together form the key, so the same host on two ports gives two
			// entries, e.g. "mail.example:25" and "mail.example:587".
			return $"{element.Host}:{element.Port}";
		}
	}
}
