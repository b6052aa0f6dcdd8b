/*
 * PGP key validity spans from ThreeMonths to SixYears plus Infinite, implicitly numbered 1 to 7.
 */
namespace Brarebex.EvdaDor.Security.Cryptography
{
    public enum PgpKeyValidity
    {
        None,
        ThreeMonths,
        SixMonths,
        OneYear,
        TwoYears,
        ThreeYears,
        SixYears,
        Infinite
    }
}
