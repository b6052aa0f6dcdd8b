namespace Brarebex.Security.Cryptography.Keys
{
    #region Using Directives

    using System;
    using System.IO;
    using Brarebex.Asn1.Primitives;

    #endregion
    
    ///<summary>
    ///    Represents an Elliptic-Curve Diffie-Hellman Unique Key Material generator.
    ///</summary>
    public sealed class ECDiffieHellmanUniqueKeyMaterialGenerator: Asn1Sequence
    {   

        ///<summary>
        ///    Generates the unique key material.
        ///</summary>
        ///<param name="uniqueKeyMaterial">
        ///    Unique key material input value.
        ///</param>
        ///<param name="keyWrapAlgorithm">
        ///    Key encryption algorithm which will be used to wrap the CEK.
        ///</param>
        ///<param name="keyWrapKeyLength">
        ///     The  key encryption algorithm key length, in bytes.
        /// </param>
        ///<param name="counter">
        ///     The key-wrap count starting value.
        /// </param>
        ///<returns>
        ///    Returns the encoded unique key material.
        ///</returns>
        public static byte[] CalculateUniqueKeyMaterial(
            Asn1OctetString uniqueKeyMaterial,
            DiffieHellmanStandardSinglePassShaKdfSchemaParameters keyWrapAlgorithm,
            int keyWrapKeyLength,
            int? counter = null)
        {
            var inputStream = new MemoryStream();
            var inputWriter = new BinaryWriter(inputStream);

            if (counter.HasValue)
            {
                // The counter goes before the sequence as four bytes, most significant first: 1
                // gives 00 00 00 01. Without a counter, the output starts with the sequence.
                for (var byteIndex = 3; byteIndex >= 0; byteIndex--)
                {
                    inputWriter.Write((byte)((counter >> (8 * byteIndex)) & 0xff));
                }
            }

            // The length is passed in bits: 16 bytes gives 128.
            var result = new ECDiffieHellmanUniqueKeyMaterialGenerator(keyWrapAlgorithm, uniqueKeyMaterial, keyWrapKeyLength * sizeof(byte) * 8);
            result.Save(inputWriter);

            return inputStream.ToArray();
        }

        private ECDiffieHellmanUniqueKeyMaterialGenerator(DiffieHellmanStandardSinglePassShaKdfSchemaParameters keyWrap, Asn1OctetString? uniqueKeyMaterial, int keyEncryptionKeyLengthInBits)
        {
            // Elements encode in registration order. Tag 0 is left out when no key material is
            // given.
            Register(keyWrap);
            if (uniqueKeyMaterial != null)
            { 
                Register(new Asn1TaggedValue<Asn1OctetString>(0, uniqueKeyMaterial));
            }

            var pubInfo = BitConverter.GetBytes(keyEncryptionKeyLengthInBits);
            // BitConverter gives host byte order; reversing it puts the most significant byte
            // first on a little-endian host, so 128 bits becomes 00 00 00 80.
            Array.Reverse(pubInfo);
            Register(new Asn1TaggedValue<Asn1OctetString>(2, new Asn1OctetString(pubInfo)));

            Freeze();
        }
    }
}
