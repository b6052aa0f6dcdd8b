/*
 * Maps an elliptic-curve private key between an ASN.1 sequence and .NET ECParameters, in both
 * directions. Reading registers a version integer, the private scalar as an octet string, an
 * optional tag-0 parameters element and an optional tag-1 bit string with the public point.
 * ECPublicKey.Deserialize turns that point into curve and point values, and D is then added.
 * Writing takes the curve OID from the parameters and registers version 1, D and the serialized
 * public point. Both paths end in Freeze, and CurveId feeds AlgorithmIdentifier.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1ECPrivateKey : Asn1Sequence, IAsn1PrivateKey
    {
        private static readonly Asn1TaggedValueFactory<Asn1BitString> PublicKeyFactory = new Asn1TaggedValueFactory<Asn1BitString>(1);
        private static readonly Asn1TaggedValueFactory<Asn1UnknownObject> ECParametersFactory = new Asn1TaggedValueFactory<Asn1UnknownObject>(0);

        public OidSlim CurveId { get; }

        public ECParameters Parameters { get; }

        public Asn1ECPrivateKey(BinaryReader reader, OidSlim curveId, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Universal) : base(reader, mode)
        {
            CurveId = curveId;

            RegisterInt32();
            byte[] d = RegisterOctetString().Value;

            Asn1TaggedValue<Asn1UnknownObject> ecParameters;
            // The parameters element is read so that the public key that follows lines up, but its
            // content is not kept.
            TryRegister(ECParametersFactory, out ecParameters);

            Asn1TaggedValue<Asn1BitString> publicKeyValue;
            // Parameters is set only when the tag-1 public key is present; otherwise it keeps its
            // default value.
            if (TryRegister(PublicKeyFactory, out publicKeyValue))
            {
                var pp = ECPublicKey.Deserialize(publicKeyValue.Value.GetValue(), curveId);
                ECParameters parameters = pp;
                parameters.D = d;
                Parameters = parameters;
            }
            Freeze();
        }

        public Asn1ECPrivateKey(ECParameters parameters)
        {
            // A curve with an empty dotted OID value is looked up by its friendly name to get the
            // dotted form.
            CurveId = string.IsNullOrEmpty(parameters.Curve.Oid.Value) ?
                new OidSlim(Oid.FromFriendlyName(parameters.Curve.Oid.FriendlyName, OidGroup.All).Value) :
                new OidSlim(parameters.Curve.Oid.Value);

            Register(1);
            RegisterOctetString(parameters.D); // 2
            var publicKey = ECPublicKey.Serialize(parameters);
            Register(new Asn1TaggedValue<Asn1BitString>(1, new Asn1BitString(0, publicKey))); // 3

            Freeze();
        }

        public ECDsa ToECdsa()
            => ECDsa.Create(Parameters);

        public Asn1AlgorithmIdentifier AlgorithmIdentifier => new ECPublicKeyIdentifier(CurveId);

        byte[] IAsn1PrivateKey.Save() => base.Save();
    }
}
