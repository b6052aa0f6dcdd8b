using System;

namespace Brarebex.EvdaDor.Security.Claims
{
    /// <summary>
    /// <para><see cref="OnPremise"/> is the product installed on a computer, configured through the client or the portal
    /// <para><see cref="Cloud"/> is the hosted product, configured through the portal
    /// <para><see cref="Admin"/> is the AWS product, configured through the portal with additional administrative ec2 instances
    /// </summary>
    [Flags]
    public enum EvdaDorEnvironment
    {
        None = 0,
        OnPremise = 1,
        Cloud = 2,
        /// <summary>
        /// Admin equals OnPremise | Cloud, so HasFlag checks for either flag also hold for Admin.
        /// </summary>
        Admin = 3
    }
}
