/*
 * Abstract key-encryption algorithm identifier stored as a two-element sequence: an OID, then
 * DiffieHellmanStandardSinglePassShaKdfSchemaParameters naming the key-wrap algorithm. The
 * properties read that second element, and subclasses supply the hash name.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys {
	
	public abstract class KeyEncryptionAlgorithmIdentifier
		: Asn1AlgorithmIdentifier {
		
		protected KeyEncryptionAlgorithmIdentifier(OidSlim oid, OidSlim keyWrapAlgorithm)
			: base(oid, new DiffieHellmanStandardSinglePassShaKdfSchemaParameters(keyWrapAlgorithm)) { }

		protected KeyEncryptionAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Oid)
			: base(reader, ReadElements, mode) { }

		private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader) {
			yield return new Asn1ObjectIdentifier(reader, Asn1IdentifierValidation.Oid);
			yield return new DiffieHellmanStandardSinglePassShaKdfSchemaParameters(reader);
		}

		/// <summary>
		/// Casts Items[1], so it throws InvalidCastException if the second element is not the
		/// parameters object.
		/// </summary>
		public OidSlim KeyWrapAlgorithm => ((DiffieHellmanStandardSinglePassShaKdfSchemaParameters)Items[1]).KeyWrapAlgorithm;

		public DiffieHellmanStandardSinglePassShaKdfSchemaParameters Parameters => (DiffieHellmanStandardSinglePassShaKdfSchemaParameters)Items[1];

		/// <summary>
		/// Gives the key-wrap key size in bytes from the AES key-wrap OID: AES-128 gives 128 / 8 =
		/// 16, AES-192 gives 24 and AES-256 gives 32. Any other OID throws
		/// InvalidOperationException.
		/// </summary>
		public int KeyWrapKeyLength {
			get {
				if(this.KeyWrapAlgorithm == Oids.KeyWrapAlgorithms.Aes128) return 128 / 8;
				if(this.KeyWrapAlgorithm == Oids.KeyWrapAlgorithms.Aes192) return 192 / 8;
				if(this.KeyWrapAlgorithm == Oids.KeyWrapAlgorithms.Aes256) return 256 / 8;
				throw new InvalidOperationException($"The key wrapping algorithm {KeyWrapAlgorithm} is not supported.");
			}
		}

		public abstract HashAlgorithmName HashAlgorithmName { get; }
	}
}
