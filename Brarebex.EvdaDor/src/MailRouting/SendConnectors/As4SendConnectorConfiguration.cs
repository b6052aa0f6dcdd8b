/*
 * A send connector configuration that never validates, because IsValid always returns false, and
 * whose Encrypt and Decrypt leave it unchanged.
 */
using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.MailRouting.SendConnectors
{
    public class As4SendConnectorConfiguration : SendConnectorConfiguration
    {
        public override bool IsValid(bool isLocalDelivery, System.Func<string, bool> isOwnedDomainFunc)
        {
            return false;
        }

        /// <inheritdoc />
        public override void Encrypt(ISecureDataService secureDataService)
        {
        }

        /// <inheritdoc />
        public override void Decrypt(ISecureDataService secureDataService)
        {
        }
    }
}
