/*
 * Replication target roles as single bits, so GatewayRole | WebPortal combines to 3.
 */
using System;

namespace Brarebex.EvdaDor.Replication
{
    [Flags]
    public enum ReplicationTargetRoles
    {
        None = 0,

        GatewayRole = 0x1,
        WebPortal = 0x2,
        UserManagementRole = 0x4
    }
}
