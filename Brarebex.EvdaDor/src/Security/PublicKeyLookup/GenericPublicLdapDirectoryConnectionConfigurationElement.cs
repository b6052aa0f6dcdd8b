using System;
using System.ComponentModel;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
	/// <summary>
	/// Keyed by a GUID rather than by name, so several generic directories can coexist and renaming
	/// one does not change its identity.
	/// </summary>
	[Serializable]
	public sealed class GenericPublicLdapDirectoryConnectionConfigurationElement : PublicLdapDirectoryConnectionConfigurationElement
	{
		/// <summary>
		/// Contains the name of this configuration element.
		/// </summary>
		public const string ElementName = "genericLdap";

		/// <summary>
		/// Returns the name for an XML element all connection implementation will use.
		/// </summary>
		public override string ConfigurationElementName => ElementName;

		/// <summary>
		/// Returns the name which identifies this element in a <see cref="PublicLdapDirectoryConnectionConfigurationElementCollection"/> instance.
		/// </summary>
		public override string Key => Id.ToString();

		/// <summary>
		/// Initializes all of the requires properties before it is added to a collection.
		/// </summary>
		public override void InitializeNew()
		{
			base.InitializeNew();

			// A fresh GUID gives the element a unique collection key.
			Id = Guid.NewGuid();
		}

		/// <summary>
		/// Gets or sets the ID of this entry used by the service.
		/// </summary>
		[ConfigurationProperty("id")]
		public Guid Id
		{
			get => (Guid)this["id"];
			set => this["id"] = value;
		}

		/// <summary>
		/// Gets the name of the property containing the certificates in the LDAP directory.
		/// </summary>
		[ConfigurationProperty("x509CertificatePropertyName")]
		public string X509CertificatePropertyName
		{
			get => (string)this["x509CertificatePropertyName"];
			set => this["x509CertificatePropertyName"] = value;
		}

		/// <summary>
		/// Gets the name of the property containing the PGP keys in the LDAP directory.
		/// </summary>
		[ConfigurationProperty("pgpKeyPropertyName")]
		public string PgpKeyPropertyName
		{
			get => (string)this["pgpKeyPropertyName"];
			set => this["pgpKeyPropertyName"] = value;
		}

		/// <summary>
		/// Gets the LDAP filter to retrieve the public keys.
		/// </summary>
		[ConfigurationProperty("searchFilter")]
		public string SearchFilter
		{
			get => (string)this["searchFilter"];
			set => this["searchFilter"] = value;
		}

		/// <summary>
		/// Gets the base DN to retrieve data from the LDAP directory.
		/// </summary>
		[ConfigurationProperty("searchRoot")]
		public string SearchRoot
		{
			get => (string)this["searchRoot"];
			set => this["searchRoot"] = value;
		}

		/// <summary>
		/// Gets or sets the name this server uses to authenticate to the LDAP directory.
		/// </summary>
		[ConfigurationProperty("username")]
		public string Username
		{
			get => (string)this["username"];
			set => this["username"] = value;
		}

		/// <summary>
		/// Gets or sets the password this server uses to authenticate to the LDAP directory.
		/// </summary>
		[ConfigurationProperty("password")]
		[TypeConverter(typeof(DpapiProtectedStringConverter))]
		public string Password
		{
			// The converter keeps the value DPAPI-protected in the file, so it can only be read
			// back on a machine and account that can unprotect it.
			get => (string)this["password"];
			set => this["password"] = value;
		}

		/// <summary>
		/// Gets or sets the email domains this LDAP directory is responsible for.
		/// </summary>
		[ConfigurationProperty("applicableDomains")]
		public ApplicableDomainConfigurationElementCollection ApplicableDomains => (ApplicableDomainConfigurationElementCollection)this["applicableDomains"];

		/// <summary>
		/// Handles the deserialization of unknown attributes.
		/// </summary>
		/// <param name="name">
		/// The name of the unrecognized attribute.
		/// </param>
		/// <param name="value">
		/// The value of the unrecognized attribute.
		/// </param>
		/// <returns>
		/// True when the unrecognized attribute should be ignored; otherwise false.
		/// </returns>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			// Accepts a plain-text password attribute and stores it in Password, so it is written
			// back out protected the next time the configuration is saved.
			if (name == "cleartextPassword")
			{
				Password = value;
				return true;
			}
			// Any other unknown attribute keeps the base behavior.
			return base.OnDeserializeUnrecognizedAttribute(name, value);
		}
	}
}
