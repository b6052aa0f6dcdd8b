/*
 * Describes X.500 name attributes, CMS unauthenticated attributes and X25519 algorithm
 * identifiers, and maps attribute OIDs and short names to qualifier objects that read and write
 * attribute values. WellknownX500NameComponentQualifiers holds one shared
 * X500NameComponentQualifier per known attribute and indexes them by OID string in NameParts.
 * GetByOid hands out clones, while GetByName returns the shared instance. Each qualifier reads a
 * value as a choice among six ASN.1 string types. It writes a value as PrintableString when every
 * character fits that type and as UTF8String otherwise.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// Encoded as a context-specific constructed element with tag 1, so its identifier differs from
    /// a plain SET.
    /// </summary>
    [Asn1Identifier( IdentifierClass.Context, IdentifierType.Constructed, 1 )]
    public class UnauthenticatedAttributes: SignedMessageAttributes
    {
        public UnauthenticatedAttributes( BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict )
        : base( reader, mode )
        {
        }

        /// <summary>
        /// Builds the element from given attributes; the explicit identifier repeats the tag on the
        /// class attribute so that built and parsed instances carry the same tag.
        /// </summary>
        public UnauthenticatedAttributes( params Asn1Object[] items )
        : base( new Identifier( IdentifierClass.Context, IdentifierType.Constructed, 1 ), items )
        {
        }
    }

    /// <summary>
    /// Attribute whose type is not recognised; its values are kept as raw Asn1UnknownObject
    /// elements rather than decoded.
    /// </summary>
    public class UnknownAttribute: MessageAttribute
    {
        
        static readonly IAsn1Factory[] _ParserFactories = {
            Asn1Factory<Asn1UnknownObject>.Default
        };

        /// <summary>
        /// Validation defaults to Relaxed here, unlike the Strict default elsewhere in this file,
        /// so unexpected identifiers on the unknown content do not stop parsing.
        /// </summary>
        public UnknownAttribute( BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Relaxed )
        : base( reader, _ParserFactories, mode )
        {
        }
    }


    /// <summary>
    /// Carries the rejected OID so callers can report or branch on it without parsing the message.
    /// </summary>
    public class UnsupportedKeyAlgorithmIdentifierException: NotSupportedException
    {
        public OidSlim Oid { get; }

        public UnsupportedKeyAlgorithmIdentifierException( OidSlim oid )
            : base( $"The OID {oid} is not supported.")
        {
            Oid = oid;
        }
    }

    public static class WellknownX500NameComponentQualifiers
    {
        /// <summary>
        ///   A missing qualifier will be substituted with a dummy based on the OID string.
        /// </summary>
        /// <param name="oid"> The object identifier string representation </param>
        /// <returns> The associated qualifier </returns>
        public static IX500NameComponentQualifier GetByOid( String oid )
        {
            // An OID with no entry gets a qualifier whose OID, short name and full name are all
            // the OID string, so "1.2.3" renders as "1.2.3".
            IX500NameComponentQualifier ans = NameParts.TryGetValue( oid, out IX500NameComponentQualifier q )
                ? q
                : new X500NameComponentQualifier( oid, oid, oid );

            // Callers get a copy because Name is settable and the dictionary holds the shared
            // static instances. The copy receives the same AlternativeNames array, since an array
            // passed to a params parameter is not copied.
            return ans.Clone();
        }

        /// <param name="name">
        ///   Either a valid well known name or an OID String representation, with or without the "OID." prefix.
        /// </param>
        /// <returns> The name qualifier that recognizes the argument </returns>
        public static IX500NameComponentQualifier GetByName( String name )
        {
            if( name == null )
            {
                throw new ArgumentNullException( nameof( name ) );
            }

            // The "OID." check is case-sensitive and is made before any lookup in the table of
            // known names.
            if( name.StartsWith( "OID." ) )
            {
               return new X500NameComponentQualifier( name.Substring( 4 ), name, name );
            }

            // Matching goes through IEquatable<String>, which compares Name and AlternativeNames
            // ignoring case but not FullName. So "cn" and "ST" are found, while "commonName" is
            // not and ends in the exception below.
            IX500NameComponentQualifier ans = NameParts.Values.FirstOrDefault( x => ( (IEquatable< String >) x ).Equals( name ) );

            if( ans == null )
            {
                throw new InvalidOperationException( "The name qualifier " + name + " is unknown." );
            }

            return ans;
        }

        /// <summary>
        /// The static fields below are initialised in declaration order, before NameParts, which
        /// reads their Oid values.
        /// </summary>
        public static readonly IX500NameComponentQualifier CommonName =
            new X500NameComponentQualifier( "2.5.4.3", "CN", "commonName" );

        public static readonly IX500NameComponentQualifier Surname =
            new X500NameComponentQualifier( "2.5.4.4", "SN", "surname" );

        public static readonly IX500NameComponentQualifier SerialNumber =
            new X500NameComponentQualifier( "2.5.4.5", "serialNumber", "serialNumber" );

        public static readonly IX500NameComponentQualifier CountryName =
            new X500NameComponentQualifier( "2.5.4.6", "C", "countryName" );

        public static readonly IX500NameComponentQualifier LocalityName =
            new X500NameComponentQualifier( "2.5.4.7", "L", "localityName" );

        //rfc4519
        public static readonly IX500NameComponentQualifier StateOrProvinceName =
            new X500NameComponentQualifier( "2.5.4.8", "S", "stateOrProvinceName", "ST", "SP" );

        public static readonly IX500NameComponentQualifier Street =
            new X500NameComponentQualifier( "2.5.4.9", "STREET", "street" );

        public static readonly IX500NameComponentQualifier OrganizationName =
            new X500NameComponentQualifier( "2.5.4.10", "O", "organizationName" );

        public static readonly IX500NameComponentQualifier OrganizationalUnitName =
            new X500NameComponentQualifier( "2.5.4.11", "OU", "organizationalUnitName" );

        public static readonly IX500NameComponentQualifier Title =
            new X500NameComponentQualifier( "2.5.4.12", "T", "title" );

        public static readonly IX500NameComponentQualifier Description =
            new X500NameComponentQualifier( "2.5.4.13", "description", "description" );

        public static readonly IX500NameComponentQualifier PostalAddress =
            new X500NameComponentQualifier( "2.5.4.16", "postalAddress", "postalAddress" );

        public static readonly IX500NameComponentQualifier PostOfficeBox =
            new X500NameComponentQualifier( "2.5.4.18", "POBox", "POBox" );

        public static readonly IX500NameComponentQualifier PostalCode =
            new X500NameComponentQualifier( "2.5.4.17", "postalCode", "postalCode" );

        public static readonly IX500NameComponentQualifier TelephoneNumber =
            new X500NameComponentQualifier( "2.5.4.20", "telephoneNumber", "telephoneNumber" );

        public static readonly IX500NameComponentQualifier TelexNumber =
            new X500NameComponentQualifier( "2.5.4.21", "telexNumber", "telexNumber" );


        public static readonly IX500NameComponentQualifier GivenName =
            new X500NameComponentQualifier( "2.5.4.42", "G", "givenName" );

        public static readonly IX500NameComponentQualifier Initials =
            new X500NameComponentQualifier( "2.5.4.43", "I", "initials" );

        public static readonly IX500NameComponentQualifier GenerationQualifier =
            new X500NameComponentQualifier( "2.5.4.44", "generationQualifier", "generationQualifier" );

        public static readonly IX500NameComponentQualifier X500UniqueIdentifier =
            new X500NameComponentQualifier( "2.5.4.45", "x500UniqueIdentifier", "x500UniqueIdentifier" );

        public static readonly IX500NameComponentQualifier DnQualifier =
            new X500NameComponentQualifier( "2.5.4.46", "dnQualifier", "dnQualifier" );

        public static readonly IX500NameComponentQualifier Pseudonym =
            new X500NameComponentQualifier( "2.5.4.65", "pseudonym", "pseudonym" );


        //rfc4519
        public static readonly IX500NameComponentQualifier DomainComponent =
            new X500NameComponentQualifier( "0.9.2342.19200300.100.1.25", "DC", "domainComponent" );

        public static readonly IX500NameComponentQualifier UserId =
            new X500NameComponentQualifier( "0.9.2342.19200300.100.1.1", "UID", "userid" );


        //rfc 5280 4.2.1.6.

        public static readonly IX500NameComponentQualifier EmailAddress =
            new X500NameComponentQualifier( "1.2.840.113549.1.9.1", "E", "emailAddress" );


        //rfc 3739
        public static readonly IX500NameComponentQualifier DateOfBirth =
            new X500NameComponentQualifier( "1.3.6.1.5.5.7.9.1", "dateOfBirth", "dateOfBirth" );

        public static readonly IX500NameComponentQualifier PlaceOfBirth =
            new X500NameComponentQualifier( "1.3.6.1.5.5.7.9.2", "placeOfBirth", "placeOfBirth" );

        public static readonly IX500NameComponentQualifier Gender =
            new X500NameComponentQualifier( "1.3.6.1.5.5.7.9.3", "gender", "gender" );

        public static readonly IX500NameComponentQualifier CountryOfCitizenship =
            new X500NameComponentQualifier( "1.3.6.1.5.5.7.9.4", "countryOfCitizenship", "countryOfCitizenship" );

        public static readonly IX500NameComponentQualifier CountryOfResidence =
            new X500NameComponentQualifier( "1.3.6.1.5.5.7.9.5", "countryOfResidence", "countryOfResidence" );


        public static readonly IX500NameComponentQualifier JurisdictionOfIncorporationStateOrProvinceName =
            new X500NameComponentQualifier( "1.3.6.1.4.1.311.60.2.1.2", "jurisdictionOfIncorporationStateOrProvinceName",
                "jurisdictionOfIncorporationStateOrProvinceName" );

        public static readonly IX500NameComponentQualifier JurisdictionOfIncorporationLocalityName =
            new X500NameComponentQualifier( "1.3.6.1.4.1.311.60.2.1.1", "jurisdictionOfIncorporationLocalityName",
                "jurisdictionOfIncorporationLocalityName" );

        public static readonly IX500NameComponentQualifier JurisdictionOfIncorporationCountryName =
            new X500NameComponentQualifier( "1.3.6.1.4.1.311.60.2.1.3", "jurisdictionOfIncorporationCountryName",
                "jurisdictionOfIncorporationCountryName" );



        /// <summary>
        /// Must stay declared after every qualifier field it lists, or the initialiser would read
        /// null fields and the type would fail to initialise. The collection initialiser calls Add,
        /// so two entries with the same OID would also make initialisation throw.
        /// </summary>
        static readonly Dictionary< String, IX500NameComponentQualifier > NameParts = new Dictionary< String, IX500NameComponentQualifier >
        {
            { CommonName.Oid, CommonName },
            { Surname.Oid, Surname },
            { SerialNumber.Oid, SerialNumber },
            { CountryName.Oid, CountryName },
            { LocalityName.Oid, LocalityName },
            { StateOrProvinceName.Oid, StateOrProvinceName },
            { Street.Oid, Street },
            { OrganizationName.Oid, OrganizationName },
            { OrganizationalUnitName.Oid, OrganizationalUnitName },
            { Title.Oid, Title },
            { Description.Oid, Description },
            { PostalAddress.Oid, PostalAddress },
            { PostalCode.Oid, PostalCode },
            { PostOfficeBox.Oid, PostOfficeBox },
            { TelephoneNumber.Oid, TelephoneNumber },
            { TelexNumber.Oid, TelexNumber },
            { GivenName.Oid, GivenName },
            { Initials.Oid, Initials },
            { GenerationQualifier.Oid, GenerationQualifier },
            { X500UniqueIdentifier.Oid, X500UniqueIdentifier },
            { DnQualifier.Oid, DnQualifier },
            { Pseudonym.Oid, Pseudonym },
            { DomainComponent.Oid, DomainComponent },
            { UserId.Oid, UserId },
            { EmailAddress.Oid, EmailAddress },
            { DateOfBirth.Oid, DateOfBirth },
            { PlaceOfBirth.Oid, PlaceOfBirth },
            { Gender.Oid, Gender },
            { CountryOfCitizenship.Oid, CountryOfCitizenship },
            { CountryOfResidence.Oid, CountryOfResidence },
            { JurisdictionOfIncorporationStateOrProvinceName.Oid, JurisdictionOfIncorporationStateOrProvinceName },
            { JurisdictionOfIncorporationLocalityName.Oid, JurisdictionOfIncorporationLocalityName },
            { JurisdictionOfIncorporationCountryName.Oid, JurisdictionOfIncorporationCountryName }
        };
    }

    /// <summary>
    /// Encoded as a SEQUENCE holding the algorithm OID.
    /// </summary>
    [Asn1Identifier( IdentifierClass.Universal, IdentifierType.Constructed, (Int32) Asn1Type.Sequence)]
    public sealed class X25519AlgorithmIdentifier: Asn1AlgorithmIdentifier
    {
        /// <summary>
        /// Shared instance built from the X25519 OID through the private constructor; parsed
        /// instances come from the reader constructor.
        /// </summary>
        public static X25519AlgorithmIdentifier Default { get; }
            = new X25519AlgorithmIdentifier();

        private X25519AlgorithmIdentifier()
            : base( Oids.PublicKeys.X25519 ) { }

        public X25519AlgorithmIdentifier( BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict )
            : base( reader, mode ) {}
    }

    /// <summary>
    /// Same OID as X25519AlgorithmIdentifier, but parsing reads only the OID element and no
    /// parameters.
    /// </summary>
    [Asn1Identifier( IdentifierClass.Universal, IdentifierType.Constructed, (Int32) Asn1Type.Sequence)]
    public class X25519PublicKeyIdentifier: Asn1AlgorithmIdentifier
    {
        /// <summary>
        /// Exposed as a readonly field, unlike the Default property of X25519AlgorithmIdentifier.
        /// </summary>
        public static readonly X25519PublicKeyIdentifier Default
            = new X25519PublicKeyIdentifier();

        private X25519PublicKeyIdentifier()
            : base( Oids.PublicKeys.X25519 ) { }

        public X25519PublicKeyIdentifier( BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict )
            : base( reader, ReadElements, mode ) {}

        /// <summary>
        /// Yields exactly one element; any parameters after the OID are not read by this method.
        /// </summary>
        private static IEnumerable< Asn1Object > ReadElements( BinaryReader reader )
        {
            yield return new Asn1ObjectIdentifier( reader );
        }
    }

    /// <summary>
    /// Pairs the single-pass HKDF-SHA256 scheme OID with a key-wrap algorithm OID; the hash is
    /// fixed by the subclass, not read from the encoding.
    /// </summary>
    public sealed class X25519StandardDiffieHellmanSinglePassHkdfSha256Identifier: X25519StandardDiffieHellmanSinglePassHkdfIdentifier
    {
        /// <summary>
        /// Ready-made instances for the three AES key-wrap sizes; the SHA-384 and SHA-512 variants
        /// have no such presets and need the public constructor.
        /// </summary>
        public static readonly X25519StandardDiffieHellmanSinglePassHkdfSha256Identifier DefaultWithAes128
            = new X25519StandardDiffieHellmanSinglePassHkdfSha256Identifier( Oids.KeyWrapAlgorithms.Aes128 );

        public static readonly X25519StandardDiffieHellmanSinglePassHkdfSha256Identifier DefaultWithAes192
            = new X25519StandardDiffieHellmanSinglePassHkdfSha256Identifier( Oids.KeyWrapAlgorithms.Aes192 );

        public static readonly X25519StandardDiffieHellmanSinglePassHkdfSha256Identifier DefaultWithAes256
            = new X25519StandardDiffieHellmanSinglePassHkdfSha256Identifier( Oids.KeyWrapAlgorithms.Aes256 );

        public X25519StandardDiffieHellmanSinglePassHkdfSha256Identifier( OidSlim keyWrapAlgorithm )
            : base( Oids.Algorithms.DiffieHellmanStandardSinglePassHkdfSha256KdfSchema, keyWrapAlgorithm ) {}

        public X25519StandardDiffieHellmanSinglePassHkdfSha256Identifier( BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict )
            : base( reader, mode ) {}

        /// <summary>
        /// Fixed per subclass, so the hash follows from the concrete type alone.
        /// </summary>
        public override HashAlgorithmName HashAlgorithmName { get; } = HashAlgorithmName.SHA256;
    }

    public sealed class X25519StandardDiffieHellmanSinglePassHkdfSha384Identifier: X25519StandardDiffieHellmanSinglePassHkdfIdentifier
    {
        public X25519StandardDiffieHellmanSinglePassHkdfSha384Identifier( OidSlim keyWrapAlgorithm )
            : base( Oids.Algorithms.DiffieHellmanStandardSinglePassHkdfSha384KdfSchema, keyWrapAlgorithm ) {}

        public X25519StandardDiffieHellmanSinglePassHkdfSha384Identifier( BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict )
            : base( reader, mode ) {}

        /// <summary>
        /// SHA-384 counterpart of the SHA-256 identifier above; only the scheme OID and this hash
        /// differ.
        /// </summary>
        public override HashAlgorithmName HashAlgorithmName { get; } = HashAlgorithmName.SHA384;
    }

    public sealed class X25519StandardDiffieHellmanSinglePassHkdfSha512Identifier: X25519StandardDiffieHellmanSinglePassHkdfIdentifier
    {
        public X25519StandardDiffieHellmanSinglePassHkdfSha512Identifier( OidSlim keyWrapAlgorithm )
            : base( Oids.Algorithms.DiffieHellmanStandardSinglePassHkdfSha512KdfSchema, keyWrapAlgorithm ) {}

        public X25519StandardDiffieHellmanSinglePassHkdfSha512Identifier( BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict )
            : base( reader, mode ) {}

        /// <summary>
        /// SHA-512 counterpart; only the scheme OID and this hash differ.
        /// </summary>
        public override HashAlgorithmName HashAlgorithmName { get; } = HashAlgorithmName.SHA512;
    }

    /// <summary>
    /// Identity is the OID for comparisons between qualifiers. A string is compared against the
    /// short and alternative names.
    /// </summary>
    public sealed class X500NameComponentQualifier: IX500NameComponentQualifier, IEquatable< IX500NameComponentQualifier >, IEquatable< String >, IEquatable< X500NameComponentQualifier >
    {
        /// <summary>
        /// Matches any character outside the PrintableString set of letters, digits, space and ' (
        /// ) + , - . / : = ?. One match is enough to rule out PrintableString.
        /// </summary>
        static readonly Regex _NonPrintableStringMatch = new Regex( "[^a-zA-Z0-9 '()+,\\-./:=?]", RegexOptions.Compiled );

        public X500NameComponentQualifier( String oid, String name, String fullName, params String[] altNames )
        {
            // Order of the choices passed to Asn1Choice.Read when parsing an attribute value; each
            // qualifier builds its own array.
            _ParserFactories = new IAsn1Factory[]
            {
                Asn1Factory<Asn1TeletexString>.Default,
                Asn1Factory<Asn1PrintableString>.Default,
                Asn1Factory<Asn1UniversalString>.Default,
                Asn1Factory<Asn1Utf8String>.Default,
                Asn1Factory<Asn1BmpString>.Default,
                Asn1Factory<Asn1IA5String>.Default
            };

            Oid             = oid;
            Name            = name;
            FullName        = fullName;
            AlternativeNames = altNames;
        }

        /// <summary>
        /// Copies all four values into a new object, so changing Name on the copy leaves the source
        /// untouched.
        /// </summary>
        public IX500NameComponentQualifier Clone()
        {
            return new X500NameComponentQualifier( Oid, Name, FullName, AlternativeNames );
        }

        public String   Oid              { get; }
        /// <summary>
        /// The only settable member; GetByOid clones because of it.
        /// </summary>
        public String   Name             { get; set; }
        public String   FullName         { get; }
        public String[] AlternativeNames { get; }

        Boolean IEquatable< X500NameComponentQualifier >.Equals( X500NameComponentQualifier other )
        {
            if( other == null )
            {
                return false;
            }

            // Two-argument Equals here is Object.Equals, so OIDs compare as ordinal,
            // case-sensitive strings and two null OIDs count as equal.
            return ReferenceEquals( this, other )
                || Equals( other.Oid, Oid )
                ;
        }

        public Boolean Equals( IX500NameComponentQualifier other )
        {
            if( other == null )
            {
                return false;
            }

            return ReferenceEquals( this, other )
                || Equals( other.Oid, Oid )
                ;
        }

        public Boolean Equals( String name )
        {
            if( name is null )
                return false;

            // Case-insensitive, and FullName is not consulted: for StateOrProvinceName, "st", "SP"
            // and "S" match while "stateOrProvinceName" does not.
            return String.Equals( Name, name, StringComparison.OrdinalIgnoreCase )
                || AlternativeNames != null && AlternativeNames.Any( x => String.Equals( x, name, StringComparison.OrdinalIgnoreCase ) );
        }

        public override Boolean Equals( Object obj )
        {
            if( obj == null )
            {
                return false;
            }

            if( ReferenceEquals( this, obj ) )
            {
                return true;
            }

            Type type = obj.GetType();

            // A string argument goes to the name comparison, so qualifier.Equals((Object)"CN") can
            // be true even though the hash code is based on the OID.
            if( type == typeof( String ) )
            {
                return Equals( ( String ) obj );
            }

            // Only an exact X500NameComponentQualifier is accepted; other
            // IX500NameComponentQualifier implementations compare unequal through this overload.
            return type == typeof( X500NameComponentQualifier )
                && Equals( ( IX500NameComponentQualifier ) ( X500NameComponentQualifier ) obj );
        }

        /// <summary>
        /// Hash follows the OID, matching qualifier-to-qualifier equality; a null OID hashes to 0.
        /// </summary>
        public override Int32 GetHashCode()
        {
            return Oid?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Object.Equals(left, right) returns true for two nulls and false for one null, and
        /// otherwise calls the Equals(Object) override.
        /// </summary>
        public static Boolean operator ==( X500NameComponentQualifier left, X500NameComponentQualifier right )
        {
            return Equals( left, right );
        }

        public static Boolean operator !=( X500NameComponentQualifier left, X500NameComponentQualifier right )
        {
            return !Equals( left, right );
        }

        private readonly IAsn1Factory[] _ParserFactories;

        /// <summary>
        /// Reads one value, taking whichever of the six string types in _ParserFactories matches
        /// the next element.
        /// </summary>
        public Asn1Object ReadContent( BinaryReader reader )
        {
            return Asn1Choice.Read( reader, _ParserFactories, false );
        }

        public Asn1BasicString Create( String value, Boolean forceUtf8 )
        {
            if( value == null )
            {
                throw new ArgumentNullException( nameof( value ) );
            }

            Asn1BasicString ans;

            if( !forceUtf8 && !_NonPrintableStringMatch.IsMatch( value ) )
                ans = new Asn1PrintableString( value );
            else
                ans = new Asn1Utf8String( value );

            return ans;
        }
    }
}
