/*
 * Abstract base for symmetric-encryption algorithm identifiers. Subclasses decide how to create or
 * key the matching SymmetricAlgorithm, how an IV is carried in the identifier, and whether the
 * mode is authenticated.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys {

	public abstract class EncryptionIdentifier
		: Asn1AlgorithmIdentifier {

		protected EncryptionIdentifier(OidSlim oid) : base(oid) { }
		protected EncryptionIdentifier(OidSlim oid, Asn1Object details) : base(oid, details) { }
		/// <summary>
		/// The readElements callback yields the elements of the sequence, so each subclass defines
		/// its own parameter layout.
		/// </summary>
		protected EncryptionIdentifier(BinaryReader reader, Func<BinaryReader, IEnumerable<Asn1Object>> readElements, Asn1IdentifierValidation mode) : base(reader, readElements, mode) { }

		public abstract SymmetricAlgorithm CreateAlgorithm();

		public abstract SymmetricAlgorithm GetAlgorithm(byte[] key);

		public abstract EncryptionIdentifier WithIV(SymmetricAlgorithm algorithm);

		public abstract byte[] GetIv();

		public abstract bool ProvidesAuthenticatedEncryption { get; }
	}
}
