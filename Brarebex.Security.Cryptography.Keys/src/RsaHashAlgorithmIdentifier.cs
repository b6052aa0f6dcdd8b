/*
 * Adds an RSA signature padding choice to the base hash algorithm identifier, and passes each way
 * of building one (from an OID, with or without ASN.1 details, or from a binary reader) unchanged
 * to the base.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys {
    public abstract class RsaHashAlgorithmIdentifier : HashAlgorithmIdentifier {
        protected RsaHashAlgorithmIdentifier(OidSlim oid, Asn1Object details)
            : base(oid, details) {
        }

        protected RsaHashAlgorithmIdentifier(OidSlim oid) : base(oid) {
        }

        protected RsaHashAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode) : base(reader, mode) {
        }

        protected RsaHashAlgorithmIdentifier(BinaryReader reader, Func<BinaryReader, IEnumerable<Asn1Object>> readElements, Asn1IdentifierValidation mode)
            : base(reader, readElements, mode) { }

        /// <summary>
        /// Defaults to PKCS #1 v1.5 padding; derived identifiers may override it to return another
        /// padding.
        /// </summary>
        public virtual RSASignaturePadding RsaSignaturePadding => RSASignaturePadding.Pkcs1;
    }
}
