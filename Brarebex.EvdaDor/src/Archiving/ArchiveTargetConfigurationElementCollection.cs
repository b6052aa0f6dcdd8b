using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents a collection of <see cref="ArchiveTargetConfigurationElement"/> objects.
	/// </summary>
	[ConfigurationCollection(typeof(ArchiveTargetConfigurationElement), AddItemName = "target")]
	public sealed class ArchiveTargetConfigurationElementCollection : ConfigurationElementCollection<ArchiveTargetConfigurationElement, string>
	{
		/// <summary>
		/// Returns the key of an <see cref="ArchiveTargetConfigurationElement"/>.
		/// </summary>
		/// <param name="element">The configuration element.</param>
		/// <returns>The target match pattern.</returns>
		protected override object GetElementKey(ArchiveTargetConfigurationElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Keyed by the match pattern, so duplicate patterns collapse into a single entry.
			return element.Match;
		}
	}
}
