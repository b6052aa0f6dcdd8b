using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
	/// <summary>
	/// Represents a collection of public directory connections.
	/// </summary>
	public class PublicLdapDirectoryConnectionConfigurationElementCollection : DynamicConfigurationElementCollection<PublicLdapDirectoryConnectionConfigurationElement, string>
	{
		/// <summary>
		/// Registers the supported connection element types.
		/// </summary>
		static PublicLdapDirectoryConnectionConfigurationElementCollection()
		{
			// Each registered name is the XML element name used to pick the concrete element type
			// when the file is read, so renaming one of them breaks existing configuration files.
			RegisterType<SecardeoConnectionConfigurationElement>("secardeo");
			RegisterType<GenericPublicLdapDirectoryConnectionConfigurationElement>(GenericPublicLdapDirectoryConnectionConfigurationElement.ElementName);
			RegisterType<EuropeanBridgeCAConnectionConfigurationElement>(EuropeanBridgeCAConnectionConfigurationElement.ElementName);
		}

		/// <summary>
		/// Gets a key value for the specified element.
		/// </summary>
		/// <returns>
		/// The configuration element key for the specified element. 
		/// </returns>
		/// <param name="element">The <see cref="PublicLdapDirectoryConnectionConfigurationElement" /> used to retrieve the configuration element key.</param>
		protected override object GetElementKey(PublicLdapDirectoryConnectionConfigurationElement element)
		{
			// The key comes from each element type, which decides which duplicates the collection
			// rejects: every EBCA element shares one fixed key, while generic LDAP elements are
			// keyed by their Id.
			return element.Key;
		}
	}
}
