/*
 * Abstract base for hash algorithm identifiers that ties an OID to a .NET HashAlgorithm, a
 * HashAlgorithmName and an integrity-check algorithm. Equality and the hash code depend on the OID
 * alone.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
	public abstract class HashAlgorithmIdentifier
		: Asn1AlgorithmIdentifier,
		  IEquatable<HashAlgorithmIdentifier> {

		protected HashAlgorithmIdentifier(OidSlim oid, Asn1Object details)
			: base(oid, details) { }

		protected HashAlgorithmIdentifier(OidSlim oid)
			: base(oid) { }

		protected HashAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode)
			: base(reader, mode) { }

		protected HashAlgorithmIdentifier(BinaryReader reader, Func<BinaryReader, IEnumerable<Asn1Object>> readElements, Asn1IdentifierValidation mode)
			: base(reader, readElements, mode) { }

		public abstract HashAlgorithm GetHashAlgorithm();

		public abstract HashAlgorithmName HashAlgorithmName { get; }

		public abstract MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm { get; }

		public bool Equals(HashAlgorithmIdentifier other) {
			if(other is null) return false;
			if(ReferenceEquals(this, other)) return true;
			return Oid.Equals(other.Oid);
		}

		public override bool Equals(Object obj) {
			if(obj is null) return false;
			if(ReferenceEquals(this, obj)) return true;
			// Unlike the typed overload, this overload also requires identical runtime types. Two
			// different subclasses with the same OID are equal through
			// Equals(HashAlgorithmIdentifier) but not through this method.
			if(obj.GetType() != this.GetType()) return false;
			return Equals((HashAlgorithmIdentifier)obj);
		}

		public override int GetHashCode() => Oid.GetHashCode();

		/// <summary>
		/// Static object.Equals returns true for two nulls and false for exactly one. Otherwise it
		/// calls the overridden Equals(object), so both operators also apply the runtime-type
		/// check.
		/// </summary>
		public static bool operator ==(HashAlgorithmIdentifier left, HashAlgorithmIdentifier right) => Equals(left, right);
		public static bool operator !=(HashAlgorithmIdentifier left, HashAlgorithmIdentifier right) => !Equals(left, right);
	}
}
