/*
 * Read-only summary of a PGP key: its main and extra identities, validity window, footprint,
 * subkeys and signing keys. The public constructor rejects a null identity, an empty footprint and
 * null sequences. The private constructor exists only to build `Empty`. Equality and hashing look
 * at `HasPrivateKey` and `Footprint` alone, so two descriptions that differ only in identities or
 * dates count as equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using InfiniTec.Collection.Generic;
using Brarebex.Collections.Generic;
using Brarebex.Net;
using Brarebex.EvdaDor.Security.KeyManagement;

namespace Brarebex.EvdaDor.Security
{
	public sealed class PgpKeyDescription : ICrypgographicKeyMetadata, IEquatable<PgpKeyDescription>
	{
		public bool HasPrivateKey { get; }
		/// <summary>
		/// The main UserId of the key
		/// </summary>
		public EmailAddressWithDisplayName Identity { get; }

		/// <summary>
		/// Gets all identities, including the main identity and alias identities.
		/// </summary>
		public IEnumerable<EmailAddressWithDisplayName> AllIdentities => Identity.AsEnumerable().Concat(AdditionalIdentities).NotNull();

		public DateTime ValidFrom { get; }

		public DateTime? ValidTo { get; }

		public string Footprint { get; }

		public IEnumerable<PgpSubkeyDescription> PgpKeySummaries { get; }
		public IEnumerable<EmailAddressWithDisplayName> AdditionalIdentities { get; }

		public IEnumerable<string> SigningKeys { get; }
		/// <summary>
		/// Built by the private constructor, so `Identity` and `Footprint` are null and the three
		/// sequences are empty.
		/// </summary>
		public static readonly PgpKeyDescription Empty = new PgpKeyDescription();

		public PgpKeyDescription(EmailAddressWithDisplayName identity, string footprint, bool hasPrivateKey, DateTime validFrom, DateTime? validTo, IEnumerable<PgpSubkeyDescription> pgpKeySummaries, IEnumerable<EmailAddressWithDisplayName> addititionalIdentities, IEnumerable<string> signingKeys)
		{
			// An empty string is rejected here as well as null, and both throw
			// `ArgumentNullException`.
			if (string.IsNullOrEmpty(footprint))
			{
				throw new ArgumentNullException("footprint");
			}

			Identity = identity ?? throw new ArgumentNullException("identity");

			Footprint = footprint;
			HasPrivateKey = hasPrivateKey;
			ValidFrom = validFrom;
			ValidTo = validTo;
			SigningKeys = signingKeys.Execute();
			AdditionalIdentities = addititionalIdentities?.MaterializeIfRequired() ?? throw new ArgumentNullException("addititionalIdentities");
			PgpKeySummaries = pgpKeySummaries?.MaterializeIfRequired() ?? throw new ArgumentNullException("pgpKeySummaries");
		}



		/// <summary>
		/// Sets only the sequences, so enumerating them on `Empty` yields nothing instead of
		/// throwing.
		/// </summary>
		private PgpKeyDescription()
		{
			PgpKeySummaries = Enumerable.Empty<PgpSubkeyDescription>();
			AdditionalIdentities = Enumerable.Empty<EmailAddressWithDisplayName>();
			SigningKeys = Enumerable.Empty<string>();
		}


		#region Equality and comparisons
		public bool Equals(PgpKeyDescription other)
		{
			if (other is null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Example: two descriptions with footprint "A", one with a private key and one
			// without, are unequal. Two with the same footprint and private-key flag but different
			// identities are equal.
			return HasPrivateKey.Equals(other.HasPrivateKey) && string.Equals(Footprint, other.Footprint);
		}

		public override bool Equals(object obj)
		{
			if (obj is null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			return obj is PgpKeyDescription && Equals((PgpKeyDescription)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// The null check keeps hashing working for `Empty`, whose footprint is null; the
				// multiplier mixes the flag's hash into the footprint's hash.
				return (HasPrivateKey.GetHashCode() * 397) ^ (Footprint?.GetHashCode() ?? 0);
			}
		}

		public static bool operator ==(PgpKeyDescription left, PgpKeyDescription right)
		{
			// This resolves to static `object.Equals`, which handles null on either side before
			// calling the overridden `Equals`.
			return Equals(left, right);
		}

		public static bool operator !=(PgpKeyDescription left, PgpKeyDescription right)
		{
			return !Equals(left, right);
		}
		#endregion
	}
}
