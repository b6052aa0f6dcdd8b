/*
 * Adds a prefix length to an IP address to describe an address range.
 */
using System;

namespace Brarebex.EvdaDor.MailRouting
{
    [Serializable]
    public class CorporateMailSubnet : CorporateMailIPAddress
    {
        public int SubnetSize { get; set; }
    }
}
