using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// The SET of recipient infos. Key transport (SEQUENCE) and key agreement ([1]) recipients are
    /// parsed; other choices are kept as unknown objects.
    /// </summary>
    public class Asn1RecipientInfos : Asn1Set
    {
        private static readonly IAsn1Factory[] _ParserFactories =
        {
            Asn1Factory<Asn1KeyTransportRecipientInfo>.Default,
            Asn1Factory<Asn1KeyAgreementRecipientInfo>.Default
        };

        public Asn1RecipientInfos(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, _ParserFactories, mode)
        {
        }

        public Asn1RecipientInfos(IEnumerable<Asn1RecipientInfo> recipients)
            : base(recipients.Cast<Asn1Object>().ToArray())
        {
        }

        public IEnumerable<Asn1RecipientInfo> RecipientInfos => Items.OfType<Asn1RecipientInfo>();
    }
}
