/*
 * Verification outcomes for qualified signatures, numbered 1 to 5, with None at zero.
 */
namespace Brarebex.EvdaDor.Security
{
    public enum QualifiedSignatureVerificationResult
    {
        None = 0,
        Positive = 1,
        Negative = 2,
        Resubmission = 3,
        Error = 4,
        SignatureTypeInsufficient = 5
    }
}
