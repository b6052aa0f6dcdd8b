namespace Brarebex.Security.Cryptography.Keys
{
    using System.IO;
    using Brarebex.Asn1.Primitives;

    ///<summary>
    ///    Represents a Diffie-Hellman&#160;&lt;Cofactor&gt;&#160;Key Derivation Function (KDF) schema identifier.
    ///</summary>
    public abstract class DiffieHellmanCofactorKdfSchemaIdentifier: KeyEncryptionAlgorithmIdentifier
    {
        ///<summary>
        ///    Initializes a new instance of the <see cref="DiffieHellmanCofactorKdfSchemaIdentifier"/> class.
        ///</summary>        
        ///<param name="oid">
        ///    The key encryption algorithm object identifier.
        ///</param>
        ///<param name="keyWrapAlgorithm">
        ///    The  key-wrap algorithm object identifier.
        ///</param>
        protected DiffieHellmanCofactorKdfSchemaIdentifier(OidSlim oid, OidSlim keyWrapAlgorithm) :
            base(oid, keyWrapAlgorithm)
        {
        }

        ///<summary>
        ///    Initializes a new instance of the <see cref="DiffieHellmanCofactorKdfSchemaIdentifier"/> class.
        ///</summary>        
        ///<param name="reader">
        ///    The binary reader to read data from.
        ///</param>
        ///<param name="mode">
        ///     The identifier validation mode.
        /// </param>
        protected DiffieHellmanCofactorKdfSchemaIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.ConstantValueSkip):
            base (reader, mode)
        {
        }
    }
}
