using System.Numerics;
using System.Security.Cryptography;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// PKCS#1 RSAPrivateKey: version 0 and the eight key numbers, each an unsigned INTEGER.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public sealed class Asn1RsaPrivateKey : Asn1Sequence, IAsn1PrivateKey
    {
        public Asn1RsaPrivateKey(RSA rsa)
        {
            var parameters = rsa.ExportParameters(true);
            Register(0);
            foreach (var value in new[] { parameters.Modulus, parameters.Exponent, parameters.D, parameters.P, parameters.Q, parameters.DP, parameters.DQ, parameters.InverseQ })
            {
                // Big-endian unsigned bytes, reversed for BigInteger with a zero byte that keeps
                // the value positive.
                var littleEndian = new byte[value.Length + 1];
                for (var i = 0; i < value.Length; i++)
                    littleEndian[i] = value[value.Length - 1 - i];
                Register(new BigInteger(littleEndian));
            }
            Freeze();
        }

        public Asn1AlgorithmIdentifier AlgorithmIdentifier => RsaEncryptionIdentifier.Pkcs15;
    }
}
