using System;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
	/// <summary>
	/// Represents a connection to the EBCA Directory.
	/// </summary>
	[Serializable]
	public sealed class EuropeanBridgeCAConnectionConfigurationElement : PublicLdapDirectoryConnectionConfigurationElement
	{
		/// <summary>
		/// Contains the name of this configuration element.
		/// </summary>
		public const string ElementName = "europeanBridgeCA";

		/// <summary>
		/// Returns the name for an XML element all connection implementation will use.
		/// </summary>
		public override string ConfigurationElementName => ElementName;

		/// <summary>
		/// Returns the name which identifies this element in a <see cref="PublicLdapDirectoryConnectionConfigurationElementCollection"/> instance.
		/// </summary>
		public override string Key => ElementName;
	}
}
