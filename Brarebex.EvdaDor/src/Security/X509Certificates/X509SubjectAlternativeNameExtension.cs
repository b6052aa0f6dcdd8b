using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using InfiniTec.Collection.Generic;

using Brarebex.Net;
using Brarebex.Security.Cryptography.Keys;
using Brarebex.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Class with extension methods for <see cref="X509SubjectAlternativeName"/> objects.
	/// </summary>
	public static class X509SubjectAlternativeNameExtension
	{
		/// <summary>
		/// Gets a list with all SMTP addresses in the subject alternate name extension. The distinguished part of the subject is included in the results.
		/// </summary>
		/// <param name="alternativeName">The <see cref="X509SubjectAlternativeName"/> instance to search EmailAddresses in</param>
		/// <param name="subjectName">The subject name of the certificate.</param>
		/// <returns>A collection of email addresses that state the requirement for this certificate. The query returns an empty collection if no email address was found.</returns>
		public static IReadOnlyCollection<EmailAddress> GetEmailAddresses(this X509SubjectAlternativeName alternativeName, X500DistinguishedName subjectName)
		{
			// A null alternative name is passed on as null names, so only the subject's addresses
			// are returned.
			return GetEmailAddresses(alternativeName?.Names, subjectName);
		}

		/// <summary>
		/// Gets a list with all SMTP addresses in the subject alternate name extension. The distinguished part of the subject is included in the results.
		/// </summary>
		/// <param name="subjectName">The subject name of the certificate.</param>
		/// <param name="alternativeName">The subject alternatives name enumeration to search EmailAddresses in</param>
		/// <returns>A collection of email addresses that state the requirement for this certificate. The query returns an empty collection if no email address was found.</returns>
		public static IReadOnlyCollection<EmailAddress> GetEmailAddresses(IEnumerable<ISubjectAlternativeName> alternativeName, X500DistinguishedName subjectName)
		{
			// A null names sequence makes the whole query null; entries that are not SMTP names,
			// or whose value fails to parse, are dropped here.
			var emailAddresses = alternativeName
				?.Where(e => e.Qualifier == SubjectAlternativeNameQualifier.Rfc822)
				.Select(e =>
				{
					// The value is trimmed before parsing so surrounding whitespace in the
					// extension does not make a valid address fail.
					if (EmailAddress.TryParse(e.Value?.Trim(), out var address, false))
					{
						return address;
					}

					return null;
				})
				.NotNull()
				.ToList();

			// Normalizes the null case so the subject addresses can be appended and the method
			// never returns null.
			emailAddresses = emailAddresses ?? new List<EmailAddress>();

			if (subjectName != null)
			{
				// Format(true) puts each relative distinguished name on its own line, so splitting
				// on the newline yields one component per entry, such as "E=..." for an email
				// component.
				var components = subjectName.Format(true).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
				var emailAddressesFromSubject = components
					.Where(e => e.StartsWith(WellknownX500NameComponentQualifiers.EmailAddress.Name))
					.Select(e =>
					{
						// Skips the qualifier name plus one character for the separator, so for a
						// qualifier of length 1 the address starts at index 2.
						if (EmailAddress.TryParse(e.Substring(WellknownX500NameComponentQualifiers.EmailAddress.Name.Length + 1), out var address, false))
						{
							return address;
						}

						return null;
					})
					.NotNull()
					.Distinct();
				// Subject addresses are added after the alternative names and only when not
				// already present, so an address found in both places appears once, in its
				// alternative-name position.
				foreach (var address in emailAddressesFromSubject)
				{
					if (!emailAddresses.Contains(address))
					{
						emailAddresses.Add(address);
					}
				}
			}

			return emailAddresses;
		}
	}
}
