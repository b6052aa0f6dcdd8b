/*
 * Errors from publishing a certificate. Each member between None and UnknownError cites a matching
 * OpenKeysServiceErrorCode member through its see cref comment.
 */
namespace Brarebex.EvdaDor.Security.Cryptography
{
    public enum OpenKeysPublishCertificateErrorCode
    {
        /// <summary>
        /// None is the zero default and cites no service error code.
        /// </summary>
        None,
        /// <see cref="OpenKeysServiceErrorCode.MissingOrInvalidName"/>
        MissingName,
        /// <see cref="OpenKeysServiceErrorCode.UnknownCertificateFormat"/>
        InvalidCertificate,
        /// <see cref="OpenKeysServiceErrorCode.UnvalidatedCertificate"/>
        CertificateValidationFailed,
        /// <see cref="OpenKeysServiceErrorCode.NoEmailAddressFound"/>
        NoMailAddresses,
        /// <see cref="OpenKeysServiceErrorCode.EmailDesMsgExists"/>
        DuplicateCertificate,
        /// <see cref="OpenKeysServiceErrorCode.ThumbprintDesMessageExists"/>
        MissingMailEncryptionKeyUsage,
        /// <see cref="OpenKeysServiceErrorCode.NoEndEntityCertificateFound"/>
        NoEndCertificate,
        /// <summary>
        /// UnknownError cites no service error code either, unlike the members above it.
        /// </summary>
        UnknownError
    }
}
