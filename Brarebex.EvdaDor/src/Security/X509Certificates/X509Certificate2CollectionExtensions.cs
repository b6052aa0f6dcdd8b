using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Provides a set of extension methods for the <see cref="X509Certificate2Collection"/> class.
	/// </summary>
	public static class X509Certificate2CollectionExtensions
	{
		/// <summary>
		/// Returns a set of certificates containing all certificates with the specified subject.
		/// </summary>
		/// <param name="collection">
		/// The certificates which should be searched.
		/// </param>
		/// <param name="subjectName">
		/// The distinguished subject name which should be searched.
		/// </param>
		/// <returns>
		/// A set of certificates containing all found certificates or en empty collection if no certificate was found.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// Either <paramref name="collection"/> or <paramref name="subjectName"/> is <c>null</c>.
		/// </exception>
		public static IEnumerable<X509Certificate2> FindBySubjectName([NotNull] this X509Certificate2Collection collection, [NotNull] X500DistinguishedName subjectName)
		{
			if (collection == null)
				throw new ArgumentNullException(nameof(collection));
			if (subjectName == null)
				throw new ArgumentNullException(nameof(subjectName));

			// validOnly is false, so expired or untrusted certificates are returned as well.
			// ToList materializes the result, so callers get a snapshot rather than a lazy query
			// over the collection.
			return collection.Find(X509FindType.FindBySubjectDistinguishedName, subjectName.Name, false).Cast<X509Certificate2>().ToList();
		}

		/// <summary>
		/// Returns a set of certificates containing all certificates with the specified issuer name and serial number.
		/// </summary>
		/// <param name="collection">
		/// The certificates which should be searched.
		/// </param>
		/// <param name="issuerName">
		/// The distinguished issuer name which should be searched.
		/// </param>
		/// <param name="serialNumber">
		/// The serial number which should be searched.
		/// </param>
		/// <returns>
		/// A set of certificates containing all found certificates or en empty collection if no certificate was found.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// Either <paramref name="collection"/> or <paramref name="issuerName"/> or <paramref name="serialNumber"/> is <c>null</c> or empty.
		/// </exception>
		public static IEnumerable<X509Certificate2> FindByIssuerAndSerialNumber([NotNull] this X509Certificate2Collection collection, [NotNull] X500DistinguishedName issuerName, [NotNull, NonEmpty] string serialNumber)
		{
			// An empty serial number is reported as ArgumentNullException as well, not
			// ArgumentException.
			if (collection == null)
				throw new ArgumentNullException(nameof(collection));
			if (issuerName == null)
				throw new ArgumentNullException(nameof(issuerName));
			if (string.IsNullOrEmpty(serialNumber))
				throw new ArgumentNullException(nameof(serialNumber));

			// Narrows by issuer first, then searches only that subset by serial number. A
			// certificate therefore has to match both; the same serial number from a different
			// issuer is excluded. Invalid certificates are kept because validOnly is false.
			return collection.Find(X509FindType.FindByIssuerDistinguishedName, issuerName.Name, false).
							Find(X509FindType.FindBySerialNumber, serialNumber, false).Cast<X509Certificate2>().ToList();
		}

		/// <summary>
		/// Returns a set of certificates containing all certificates with the specified subject key identifier.
		/// </summary>
		/// <param name="collection">
		/// The certificates which should be searched.
		/// </param>
		/// <param name="subjectKeyIdentifier">
		/// The subject key identifier which should be searched.
		/// </param>
		/// <returns>
		/// A set of certificates containing all found certificates or en empty collection if no certificate was found.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="collection"/> is <c>null</c> or <paramref name="subjectKeyIdentifier"/> is <c>null</c> or empty.
		/// </exception>
		public static IEnumerable<X509Certificate2> FindBySubjectKeyIdentifier([NotNull] this X509Certificate2Collection collection, [NotNull, NonEmpty] string subjectKeyIdentifier)
		{
			if (collection == null)
				throw new ArgumentNullException(nameof(collection));
			if (string.IsNullOrEmpty(subjectKeyIdentifier))
				throw new ArgumentNullException(nameof(subjectKeyIdentifier));

			// The identifier is passed to Find as a string, and validOnly false keeps certificates
			// that fail validation. An identifier that matches nothing gives an empty list, not
			// null.
			return collection.Find(X509FindType.FindBySubjectKeyIdentifier, subjectKeyIdentifier, false).Cast<X509Certificate2>().ToList();
		}
	}
}
