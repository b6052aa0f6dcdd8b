namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Values are explicit and not contiguous, so never renumber them or fill the gaps.
    /// </summary>
    public enum ResubmissionFailureReason
    {
        None = 0,
        NoCertpath = 3,
        Unspecified = 4,
        OcspCertNotGoodWithUserAddress = 5,
        OcspNotSuccessful = 6,
        OcspNoAddress = 7,
        OcspNoConnection = 8,
        Read = 9,
        NoSigners = 10,
        OcspInvalidResponsetime = 11,
        MinimumHashAlgNotReached = 13,
        MinimumKeySizeNotReached = 14,
        PosNoTo = 15,
        OcspTryLater = 16,
        FileInterpretationFailed = 17,
        ImproperAlgorithm = 18,
        MixedSignedAndUnsignedContent = 19,
        /// <summary>
        /// Values from here on mark exceptional cases.
        /// </summary>
        OcspRequestFailed = 20, // Exceptional values
        OcspTimeStampBeforeSigningTime = 21,

        /// <summary>
        /// The public key certificate for the root certification authority (CA) is missing or is stored in the Certificate Trust List (CTL) for the Trusted Root Certification Authorities store.
        /// </summary>
        PartialChain = 22
    }
}
