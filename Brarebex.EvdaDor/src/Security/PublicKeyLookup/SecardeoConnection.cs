using System;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
    /// <summary>
    /// Connection to the Secardeo PGP keyserver
    /// </summary>
    [Serializable]
    public class SecardeoConnection : PublicKeyConnection
    {
    }
}
