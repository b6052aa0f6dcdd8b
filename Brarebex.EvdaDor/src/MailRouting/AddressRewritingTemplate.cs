/*
 * Immutable holder for a named pair of address templates, one internal and one external, plus a
 * namespace string. The constructor stores all four values without checks, so any of them may be
 * null.
 */
namespace Brarebex.EvdaDor.MailRouting
{
    public sealed class AddressRewritingTemplate
    {
        public string Name { get; private set; }

        public string InternalAddressTemplate { get; private set; }

        public string ExternalAddressTemplate { get; private set; }

        public string Namespace { get; private set; }

        public AddressRewritingTemplate(string name, string internalAddressTemplate, string externalAddressTemplate, string ns)
        {
            Name = name;
            InternalAddressTemplate = internalAddressTemplate;
            ExternalAddressTemplate = externalAddressTemplate;
            Namespace = ns;
        }
    }
}
