using Brarebex.Net;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    /// Information regarding a removed address
    /// </summary>
    public class KeyStoreAddressRemovedEventArgs : KeyStoreKeyRemovedEventArgs
    {
        /// <summary>
        /// Mail address for which keys were removed
        /// </summary>
        public EmailAddress MailAddress { get; private set; }

        /// <summary>
        /// Creates an instance of <see cref="KeyStoreAddressRemovedEventArgs"/>
        /// </summary>
        /// <param name="emailAddress"></param>
        public KeyStoreAddressRemovedEventArgs(EmailAddress emailAddress)
        {
            // The address is not checked, so handlers of the removal event may receive a null
            // MailAddress.
            MailAddress = emailAddress;
        }
    }
}
