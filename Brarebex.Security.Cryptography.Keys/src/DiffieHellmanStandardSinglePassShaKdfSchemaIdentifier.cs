namespace Brarebex.Security.Cryptography.Keys
{
    using System.IO;
    using Brarebex.Asn1.Primitives;

    ///<summary>
    ///    Represents a Diffie-Hellman&#160;Key Derivation Function (KDF) schema identifier.
    ///</summary>
    public abstract class DiffieHellmanStandardSinglePassShaKdfSchemaIdentifier: KeyEncryptionAlgorithmIdentifier
    {
        ///<summary>
        ///    Initializes a new instance of the <see cref="DiffieHellmanStandardSinglePassShaKdfSchemaIdentifier"/> class.
        ///</summary>
        ///<param name="reader">
        ///     The binary reader.
        /// </param>
        ///<param name="mode">
        ///     The identifier validation mode.
        /// </param>
        protected DiffieHellmanStandardSinglePassShaKdfSchemaIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.ConstantValueSkip) :
            base(reader, mode)
        {
        }

        ///<summary>
        ///    Initializes a new instance of the <see cref="DiffieHellmanStandardSinglePassShaKdfSchemaIdentifier"/> class.
        ///</summary>        
        ///<param name="oid">
        ///    The key encryption algorithm object identifier.
        ///</param>
        ///<param name="keyWrapAlgorithm">
        ///    The  key-wrap algorithm object identifier.
        ///</param>
        protected DiffieHellmanStandardSinglePassShaKdfSchemaIdentifier(OidSlim oid, OidSlim keyWrapAlgorithm) :
            base(oid, keyWrapAlgorithm)
        {
        }
    }
}
