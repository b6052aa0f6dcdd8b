using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
	/// <summary>
	/// Maps between configuration elements and serializable connection objects; every type handled
	/// here must also be registered in the element collection and listed as a KnownType.
	/// </summary>
	public static class PublicKeyConnectionExtension
	{
		/// <summary>
		/// Converts a <see cref="PublicLdapDirectoryConnectionConfigurationElement"/> instance to a <see cref="PublicKeyConnection"/>.
		/// </summary>
		/// <param name="connection">
		/// The connection configuration element to convert.
		/// </param>
		/// <returns>
		/// A new instance of <see cref="PublicKeyConnection"/> with the same values.
		/// </returns>
		/// <exception cref="InvalidOperationException">
		/// The <paramref name="connection"/> parameter has no known type.
		/// </exception>
		public static PublicKeyConnection ConvertPublicKeyConnection([NotNull] this PublicLdapDirectoryConnectionConfigurationElement connection)
		{
			PublicKeyConnection result;

			switch (connection)
			{
				// The Secardeo type carries no fields beyond the common ones copied after the
				// switch.
				case SecardeoConnectionConfigurationElement _:
					result = new SecardeoConnection();
					break;
				case GenericPublicLdapDirectoryConnectionConfigurationElement element:
					result = new GenericLdapConnection()
					{
						PgpKeyPropertyName = element.PgpKeyPropertyName,
						X509CertificatePropertyName = element.X509CertificatePropertyName,
						SearchFilter = element.SearchFilter,
						SearchRoot = element.SearchRoot,
						UserName = element.Username,
						Password = element.Password,
						ApplicableDomains = element.ApplicableDomains.Select(e => e.Match).ToList()
					};
					break;
				case EuropeanBridgeCAConnectionConfigurationElement _:
					result = new EuropeanBridgeCAConnection();
					break;
				default:
					// A new element subtype has to be added both here and in the reverse
					// conversion.
					throw new InvalidOperationException("The type " + connection.GetType().FullName + " is not supported.");
			}

			result.Name = connection.Name;
			// Id takes the element key: the GUID string for generic LDAP, the fixed element name
			// for EBCA, and the name for the rest.
			result.Id = connection.Key;
			result.HostName = connection.Hostname;
			result.Port = connection.Port;

			return result;
		}
		/// <summary>
		/// Converts a <see cref="PublicKeyConnection"/> instance to a <see cref="PublicLdapDirectoryConnectionConfigurationElement"/>.
		/// </summary>
		/// <param name="connection">
		/// The connection configuration element to convert.
		/// </param>
		/// <returns>
		/// A new instance of <see cref="PublicLdapDirectoryConnectionConfigurationElement"/> with the same values.
		/// </returns>
		/// <exception cref="InvalidOperationException">
		/// The <paramref name="connection"/> parameter has no known type.
		/// </exception>
		public static PublicLdapDirectoryConnectionConfigurationElement ConvertPublicKeyConnection([NotNull] this PublicKeyConnection connection)
		{
			PublicLdapDirectoryConnectionConfigurationElement result;

			switch (connection)
			{
				case SecardeoConnection _:
					result = new SecardeoConnectionConfigurationElement();
					break;
				case GenericLdapConnection ldapDirectoryConnection:
					var ldapResult = new GenericPublicLdapDirectoryConnectionConfigurationElement()
					{
						PgpKeyPropertyName = ldapDirectoryConnection.PgpKeyPropertyName,
						X509CertificatePropertyName = ldapDirectoryConnection.X509CertificatePropertyName,
						SearchFilter = ldapDirectoryConnection.SearchFilter,
						SearchRoot = ldapDirectoryConnection.SearchRoot,
						Username = ldapDirectoryConnection.UserName,
						Password = ldapDirectoryConnection.Password
					};
					// A missing Id maps to Guid.Empty, not to a new GUID, so callers creating new
					// entries have to assign one. A non-empty Id that is not a GUID makes the Guid
					// constructor throw FormatException.
					ldapResult.Id = ldapDirectoryConnection.Id.IsNullOrEmpty() ? Guid.Empty : new Guid(ldapDirectoryConnection.Id);
					// A null ApplicableDomains list throws here.
					ldapResult.ApplicableDomains.AddRange(ldapDirectoryConnection.ApplicableDomains.Select(e => new ApplicableDomainConfigurationElement { Match = e }));
					result = ldapResult;
					break;
				case EuropeanBridgeCAConnection _:
					result = new EuropeanBridgeCAConnectionConfigurationElement();
					break;
				default:
					throw new InvalidOperationException("The type " + connection.GetType().FullName + " is not supported.");
			}

			// Id is copied only for generic LDAP; the other types get their key from the name or
			// from the fixed element name.
			result.Hostname = connection.HostName;
			result.Port = connection.Port;
			result.Name = connection.Name;

			return result;
		}
	}
}
