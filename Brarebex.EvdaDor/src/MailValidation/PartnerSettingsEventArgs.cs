/*
 * Carries event data naming a tenant and a partner address split into domain and local part. The
 * derived class adds the password in encrypted form.
 */
using System;

namespace Brarebex.EvdaDor.MailValidation
{
    public class PartnerSettingsEventArgs : EventArgs
    {
        public int TenantId { get; }

        public string Domain { get; }

        public string LocalPart { get; }

        public PartnerSettingsEventArgs(int tenantId, string domain, string localPart)
        {
            TenantId  = tenantId;
            Domain    = domain;
            LocalPart = localPart;
        }
    }

    public sealed class PartnerPasswordChangedEventArgs : PartnerSettingsEventArgs
    {
        public byte[] EncryptedPassword { get; }
        
        public PartnerPasswordChangedEventArgs(int tenantId, string domain, string localPart, byte[] encryptedPassword) : base(tenantId, domain, localPart)
        {
            // Stores the caller's array reference, so later changes to that array show through
            // this property.
            EncryptedPassword = encryptedPassword;
        }
    }
}
