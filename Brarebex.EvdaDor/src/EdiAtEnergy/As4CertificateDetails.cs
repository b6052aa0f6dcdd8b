/*
 * Declares an empty subclass of CertificateDetails that adds no members.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using Brarebex.EvdaDor.Net.Security;

namespace Brarebex.EvdaDor.EdiAtEnergy
{
    public class As4CertificateDetails : CertificateDetails
    {
    }
}
