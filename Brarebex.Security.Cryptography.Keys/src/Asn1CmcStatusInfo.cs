using System;
using System.IO;
using System.Linq;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// CMC status info (RFC 5272): the status, the body parts it covers, an optional status text
    /// and optional further information, kept as read.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1CmcStatusInfo : Asn1Sequence
    {
        private readonly Lazy<int> _Status;
        private readonly Asn1Sequence<Asn1Integer> _BodyList;

        public Asn1CmcStatusInfo(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            _Status = RegisterInt32();
            _BodyList = Register(r => new Asn1Sequence<Asn1Integer>(r, i => new Asn1Integer(i)));
            if (TryRegister(Asn1Factory<Asn1Utf8String>.Default, out Asn1Utf8String statusString))
            {
                StatusString = statusString.Value;
            }
            TryRegisterUnknownObject();
            Freeze();
        }

        public CmcStatusCode Status => (CmcStatusCode)_Status.Value;

        public int[] BodyList => _BodyList.Items.Select(i => (int)i.Value).ToArray();

        public string StatusString { get; }
    }
}
