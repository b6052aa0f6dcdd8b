using System;
using System.Collections.Generic;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
	/// <summary>
	/// Represents the configuration for a connection to a public LDAP directory.
	/// </summary>
	[Serializable]
	public sealed class GenericLdapConnection : PublicKeyConnection
	{
		/// <summary>
		/// Gets or sets the name this server uses to authenticate to the LDAP directory.
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// Gets the name of the property containing the certificates in the LDAP directory.
		/// </summary>
		public string X509CertificatePropertyName { get; set; }

		/// <summary>
		/// Gets the name of the property containing the PGP keys in the LDAP directory.
		/// </summary>
		public string PgpKeyPropertyName { get; set; }

		/// <summary>
		/// The LDAP filter to retrieve the public keys.
		/// </summary>
		public string SearchFilter { get; set; }

		/// <summary>
		/// The base DN to retrieve data from the LDAP directory.
		/// </summary>
		public string SearchRoot { get; set; }

		/// <summary>
		/// Gets or sets the password this server uses to authenticate to the LDAP directory.
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets the email domains this LDAP directory is responsible for.
		/// </summary>
		public IList<string> ApplicableDomains { get; set; }
	}
}
