/*
 * Certificate kinds End, Intermediate and Root, with None at zero.
 */
namespace Brarebex.EvdaDor.Security.X509Certificates
{
    public enum CertificateType
    {
        None = 0,
        End = 1,
        Intermediate = 2,
        Root = 3
    }
}
