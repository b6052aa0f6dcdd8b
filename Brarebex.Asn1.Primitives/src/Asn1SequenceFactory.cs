/*
 * Builds a T from a reader through the given delegate, but only after checking that the identifier
 * is one the base Asn1Sequence declares.
 */
using System;
using System.IO;

namespace Brarebex.Asn1.Primitives
{
	public class Asn1SequenceFactory<T> : IAsn1Factory
		where T : Asn1Sequence
	{
		/// <summary>
		/// Looked up for Asn1Sequence, not T, so a subclass's own tag is not accepted.
		/// </summary>
		private static readonly System.Collections.Generic.HashSet<Identifier> _Identifiers = 
			new System.Collections.Generic.HashSet<Identifier>(Asn1IdentifierAttribute.GetIdentifiers<Asn1Sequence>());

		private readonly Func<BinaryReader, Asn1IdentifierValidation, T> _Factory;

		public Asn1SequenceFactory(Func<BinaryReader, Asn1IdentifierValidation, T> factory)
		{
			_Factory = factory;
		}

		/// <summary>
		/// Returns null on a mismatch unless the mode is Ignore, which passes any identifier
		/// through.
		/// </summary>
		public Asn1Object Create(Identifier identifier, BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
			=> mode != Asn1IdentifierValidation.Ignore && !_Identifiers.Contains(identifier) ? default : _Factory(reader, mode);
	}
}
