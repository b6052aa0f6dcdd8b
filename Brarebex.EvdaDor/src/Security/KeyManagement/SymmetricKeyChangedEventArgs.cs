using System;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    /// Event argument for <see cref="ISymmetricKeyStorage.KeyChanged"/>
    /// </summary>
    public class SymmetricKeyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Id of the tenant.
        /// </summary>
        public int TenantId { get; }

        /// <summary>
        /// Email address for which the key changed.
        /// </summary>
        public EmailAddress Address { get; }

        /// <summary>
        /// True if a password exist now, otherwise false.
        /// </summary>
        public bool IsPasswordPresent { get; }

        /// <summary>
        /// Create an instance of <see cref="SymmetricKeyChangedEventArgs"/>
        /// </summary>
        /// <param name="tenantId"></param>
        /// <param name="address"></param>
        /// <param name="isPasswordPresent"></param>
        public SymmetricKeyChangedEventArgs(int tenantId, EmailAddress address, bool isPasswordPresent)
        {
            TenantId = tenantId;
            Address = address;
            // This reports whether a password exists after the change, so false means the key for
            // this tenant and address was removed.
            IsPasswordPresent = isPasswordPresent;
        }
    }
}
