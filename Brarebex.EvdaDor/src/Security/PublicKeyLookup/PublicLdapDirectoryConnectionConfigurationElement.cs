using System;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
	/// <summary>
	/// Contains the base configuration for a public LDAP directory connection.
	/// </summary>
	[Serializable]
	public abstract class PublicLdapDirectoryConnectionConfigurationElement : SerializableConfigurationElement
	{
		/// <summary>
		/// Gets or sets the friendly name of this connection.
		/// </summary>
		[ConfigurationProperty("name")]
		public string Name
		{
			// Not required; subclasses that use Name as their key may end up with a null or
			// duplicate key.
			get => (string)this["name"];
			set => this["name"] = value;
		}

		/// <summary>
		/// Returns the name which identifies this element in a <see cref="PublicLdapDirectoryConnectionConfigurationElementCollection"/> instance.
		/// </summary>
		public virtual string Key => Name;

		/// <summary>
		/// Gets or sets the hostname of the LDAP host.
		/// </summary>
		[ConfigurationProperty("hostname")]
		public string Hostname
		{
			get => (string)this["hostname"];
			set => this["hostname"] = value;
		}

		/// <summary>
		/// Gets or sets the TCP/IP port of the LDAP host.
		/// </summary>
		[ConfigurationProperty("port")]
		public int? Port
		{
			// The value is nullable, so an absent attribute means the port is left unspecified.
			get => (int?)this["port"];
			set => this["port"] = value;
		}

		/// <summary>
		/// Initializes all of the requires properties before it is added to a collection.
		/// </summary>
		public virtual void InitializeNew()
		{ }
	}
}
