/*
 * An abstract algorithm identifier for hash algorithms, built from an OID or read from a binary
 * stream, which derived types map to a .NET hash algorithm and name, an RSA signature padding and
 * an integrity check algorithm. Equality depends on the OID alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
	public abstract class HashIdentifier : Asn1AlgorithmIdentifier, IEquatable<HashIdentifier>
	{
		protected HashIdentifier(OidSlim oid, Asn1Object details)
			: base(oid, details) {}
		protected HashIdentifier(OidSlim oid)
			: base(oid) {}
		protected HashIdentifier(BinaryReader reader, Asn1IdentifierValidation mode)
			: base(reader, mode) {}
		protected HashIdentifier(BinaryReader reader, Func<BinaryReader, IEnumerable<Asn1Object>> readElements, Asn1IdentifierValidation mode)
			: base(reader, readElements, mode) {}

		public abstract HashAlgorithm GetHashAlgorithm();

		public abstract HashAlgorithmName HashAlgorithmName { get; }

		/// <summary>
		/// Derived types that need another padding override this default.
		/// </summary>
		public virtual RSASignaturePadding RsaSignaturePadding => RSASignaturePadding.Pkcs1;

		public abstract MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm { get; }

		public bool Equals(HashIdentifier other)
		{
			if(other == null)
			{
				return false;
			}

			// Identifiers of different derived types that share an OID are equal through this
			// overload.
			return ReferenceEquals(this, other) || Equals(Oid, other.Oid);
		}

		public override bool Equals(object obj)
		{
			if(obj == null)
			{
				return false;
			}

			// The object overload also requires matching runtime types before comparing OIDs.
			return ReferenceEquals(this, obj) || ((obj.GetType() == GetType()) && Equals((HashIdentifier)obj));
		}

		public override int GetHashCode()
		{
			return Oid.GetHashCode();
		}

		public static bool operator ==(HashIdentifier left, HashIdentifier right)
		{
			// Object.Equals treats two nulls as equal and one null as unequal, then calls the
			// virtual Equals(object).
			return Equals(left, right);
		}

		public static bool operator !=(HashIdentifier left, HashIdentifier right)
		{
			return !Equals(left, right);
		}
	}
}
