/*
 * Internal flag bits for CryptAcquireContext, so UseMachineKeyset | Silent gives 0x60.
 */
using System;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
    [Flags]
    internal enum CryptContextFlags
    {
        None = 0,
        UseMachineKeyset = 0x20,
        Silent = 0x40,
    }
}
