/*
 * PGP key configuration with no settings; conversion fixes the algorithm to EccNistP256.
 */
namespace Brarebex.EvdaDor.WebServices
{
    public class EccKeyConfiguration : PgpKeyConfiguration
    {
    }
}
