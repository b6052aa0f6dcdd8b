/*
 * An equatable PGP key that exposes its serialized public and private bytes. It checks validity,
 * signs other keys and swaps extra identities. It also serializes itself for web services or,
 * through ISecureDataService, for the database.
 */
using System;
using System.Collections.Generic;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Security
{
    public interface IPgpKey : IEquatable<IPgpKey>
    {
        byte[] SerializedPublicKey { get; }

        byte[] SerializedPrivateKey { get; }

        PgpKeyDescription KeyInfo { get; }

        bool IsValid();

        void Sign(IPgpKey pgpKey);

        WebServices.SerializedKeyEntry ToSerializedCertificateEntry();

        byte[] SerializeToDatabase(ISecureDataService secureDataService);

        void ReplaceAdditionalIdentities(IEnumerable<EmailAddressWithDisplayName> associatedMailAddresses);
    }
}
