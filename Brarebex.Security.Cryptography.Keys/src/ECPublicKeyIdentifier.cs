/*
 * Models the algorithm identifier for an elliptic-curve public key, whose optional parameters are
 * either NULL or a curve object identifier. Built objects get their curve from the caller, while
 * objects read from a stream expose it through CurveId.
 */
using Brarebex.Asn1.Primitives;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys {

	[Asn1Identifier(IdentifierClass.Universal, IdentifierType.Composite, (int)Asn1Type.Sequence)]
	public class ECPublicKeyIdentifier
		: Asn1AlgorithmIdentifier {

		public static readonly ECPublicKeyIdentifier DefaultWithoutCurve;

		static ECPublicKeyIdentifier() {
			DefaultWithoutCurve = new ECPublicKeyIdentifier();
			Asn1ChoiceFactory = new Asn1ChoiceFactory(
				Asn1Factory<Asn1Null>.Default,
				Asn1Factory<Asn1ObjectIdentifier>.Default);
		}

		public ECPublicKeyIdentifier(OidSlim curveId)
			: base(Oids.PublicKeys.ECPublicKey, new Asn1ObjectIdentifier(curveId)) { }

		private ECPublicKeyIdentifier()
			: base(Oids.PublicKeys.ECPublicKey) { }

		public ECPublicKeyIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Oid)
			: base(reader, mode: mode, initialize: true) {
			RegisterObjectIdentifier();
			// CurveId stays null unless the registered parameters are an object identifier; absent
			// or NULL parameters leave it null.
			if(TryRegister(Asn1ChoiceFactory, out Asn1Object item) && item is Asn1ObjectIdentifier curveOid) {
				CurveId = curveOid.Value;
			}
			Freeze();
		}

		/// <summary>
		/// Hides the inherited factory of the same name, so TryRegister in the reader constructor
		/// accepts only NULL or an object identifier.
		/// </summary>
		private new static readonly Asn1ChoiceFactory Asn1ChoiceFactory;

		public OidSlim? CurveId { get; }
	}
}
