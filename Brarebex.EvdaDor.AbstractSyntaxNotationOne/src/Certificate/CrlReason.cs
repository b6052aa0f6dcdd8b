namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Certificate
{
    /// <summary>
    /// Why a certificate is revoked; the values are the CRL reason codes of RFC 5280, where 7 is
    /// unused.
    /// </summary>
    public enum CrlReason
    {
        Unspecified = 0,
        KeyCompromise = 1,
        CACompromise = 2,
        AffiliationChanged = 3,
        Superseded = 4,
        CessationOfOperation = 5,
        CertificateHold = 6,
        RemoveFromCrl = 8,
        PrivilegeWithdrawn = 9,
        AACompromise = 10
    }
}
