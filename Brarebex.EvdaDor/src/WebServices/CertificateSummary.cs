using System;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Summary of a public key certificate associated with an address or a domain.
    /// </summary>
    [Serializable]
    public class CertificateSummary
    {
    }
}
