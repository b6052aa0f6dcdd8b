using System;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents a profile that stores emails in the legally compliant d3 storage platform.
	/// </summary>
	[Serializable]
	public sealed class D3ArchiveProfileConfigurationElement : CompleteArchiveProfileConfigurationElement
	{
		/// <inheritdoc />
		public override string ConfigurationElementName => "d3Profile";
	}
}
