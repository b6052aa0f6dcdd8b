using System;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// The PGP key types a <see cref="PgpKeySearchFilter"/> returns.
    /// </summary>
    [Flags]
    public enum PgpKeyTypes
    {
        None = 0,
        PublicKey = 1,
        KeyPair = 2
    }
}
