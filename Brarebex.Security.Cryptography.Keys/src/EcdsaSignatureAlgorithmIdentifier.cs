/*
 * Abstract base for ECDSA signature algorithm identifiers that adds no members; each constructor
 * passes its arguments unchanged to HashAlgorithmIdentifier. Subclasses therefore inherit
 * OID-based equality and must supply the hash algorithm, its name and the integrity-check
 * algorithm.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys {

	public abstract class EcdsaSignatureAlgorithmIdentifier
		: HashAlgorithmIdentifier {

		protected EcdsaSignatureAlgorithmIdentifier(OidSlim oid, Asn1Object details)
			: base(oid, details) { }

		protected EcdsaSignatureAlgorithmIdentifier(OidSlim oid)
			: base(oid) { }

		protected EcdsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode)
			: base(reader, mode) { }

		protected EcdsaSignatureAlgorithmIdentifier(BinaryReader reader, Func<BinaryReader, IEnumerable<Asn1Object>> readElements, Asn1IdentifierValidation mode)
			:base(reader, readElements, mode) { }
	}
}
