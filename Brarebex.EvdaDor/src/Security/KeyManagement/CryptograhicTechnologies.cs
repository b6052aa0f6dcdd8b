/*
 * SMime and Pgp are separate bits, so both together are 0x03.
 */
using System;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    [Flags]
    public enum CryptograhicTechnologies
    {
        None = 0,
        SMime = 0x01,
        Pgp = 0x02
    }
}
