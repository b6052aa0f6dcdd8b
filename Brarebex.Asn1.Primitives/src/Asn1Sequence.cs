using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Brarebex.Asn1.Primitives
{
	/// <summary>
	/// Sequence of Asn.
	/// This class either needs to be inherited to encapsulate the sequence specific items in a model class
	/// or even better the respective helper methods need to be used to read out the items with methods more or less independent from the low level impl details.
	/// </summary>
	[Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class Asn1Sequence : Asn1Object, IAsn1ConstructedObject
	{
		bool IAsn1ConstructedObject.HasItems => true;

		/// <summary>
		/// Once the sequence is frozen this reports the length summed from the items, so it no
		/// longer reflects the header that was read.
		/// </summary>
		public sealed override Length Length => _CalculatedLength ?? base.Length;
		/// <summary>
		/// Having a value here is what marks the sequence as frozen; it is set only by Freeze.
		/// </summary>
		private Length? _CalculatedLength;
		/// <summary>
		/// Non-null only while the sequence is in read mode; Freeze disposes it and clears it, so
		/// the Register methods that read fail afterwards.
		/// </summary>
		private BoundedBinaryReader _ActiveReader;
		private static readonly Identifier DefaultIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence);

		public Asn1Sequence() : this(DefaultIdentifier) { }
		private readonly List<Asn1Object> _Items = new List<Asn1Object>();

		/// <summary>
		/// Initializes a new sequence from the reader.
		/// </summary>
		[Obsolete]
		public Asn1Sequence(BinaryReader reader, Func<BinaryReader, IEnumerable<Asn1Object>> itemFactory, Asn1IdentifierValidation mode)
			: base(reader, mode)
		{
			EnsureNotNull(reader, nameof(reader));
			EnsureNotNull(itemFactory, nameof(itemFactory));

			// The items are read eagerly here, so the sequence is complete and can be frozen right
			// away.
			_Items = reader.ReadElements(Length, itemFactory).ToList();

			//this evaluates the property as if all items where read => which it does
			Freeze();
		}
		/// <summary>
		/// Initializes a new sequence to be saved with the passed items.
		/// </summary>
		public Asn1Sequence(params Asn1Object[] items) : this((IEnumerable<Asn1Object>)items) { }

		/// <summary>
		/// Initializes a new sequence to be saved with no items and a custom tag.
		/// </summary>
		public Asn1Sequence(Identifier identifier) : base(identifier, default) { }

		/// <summary>
		/// amount of items to be saved as sequence
		/// </summary>
		public Asn1Sequence(IEnumerable<Asn1Object> items) : this(DefaultIdentifier, items) { }

		/// <summary>
		/// amount of items to be saved as sequence
		/// </summary>
		protected Asn1Sequence(Identifier identifier, params Asn1Object[] items) : this(identifier, (IEnumerable<Asn1Object>)items) { }

		/// <summary>
		/// amount of items to be saved as sequence
		/// </summary>
		protected Asn1Sequence(Identifier identifier, IEnumerable<Asn1Object> items) : base(identifier, default)
		{
			EnsureNotNull(items, nameof(items));

			_Items.AddRange(items);

			//this evaluates the property as if all items where read => which it does
			Freeze();
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static void EnsureNotNull<T>(T value, string parameterName) where T: class
		{
			if (value is null)
				throw new ArgumentNullException(parameterName);
		}

		/// <summary>
		/// Creates a read only instance from a reader. 
		/// The constructor calls must be delegates to methods from which elements of the sequence are read.
		/// The order of the constructors must correspond with the order of the items in the encoding. 
		/// The constructors do not need to obey the order of the encoding:
		/// Elements can be processed in a first invocation.
		/// This is due to the fact that the first invocation also triggers the read access to the items.
		/// </summary>
		public Asn1Sequence(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
			: base(reader, mode)
		{
			// The bounded reader keeps item reads inside this sequence's length; items are pulled
			// later by the Register calls, in encoding order.
			_ActiveReader = reader.CreateBoundedReader(Length);
		}

		/// <summary>
		/// No fixed length is expected, because a sequence's length depends on its items.
		/// </summary>
		protected override Length? ExpectedLength => default;

		/// <summary>
		/// Saves the specified writer to output stream.
		/// </summary>
		protected override void SaveInternal(BinaryWriter writer)
		{
			// Items are written in registration order, which must match the order of the encoding.
			foreach (Asn1Object item in _Items)
			{
				item.Save(writer);
			}

			//save a terminator if we indefinitely read the items from the stream
			if (Length.Value is null)
				Asn1Terminator.Default.Save(writer);
		}

		public IReadOnlyList<Asn1Object> Items => _Items;

		/// <summary>
		/// Reads the next element from the active reader. A null result is not added, so a missing
		/// element leaves the item list unchanged and returns null to the caller.
		/// </summary>
		protected T Register<T>(Func<BinaryReader, T> factory) where T : Asn1Object
		{
			EnsureNotNull(factory, nameof(factory));
			EnsureActiveReader();
			EnsureNotFrozen();

			//read next element
			T result = _ActiveReader.ReadElement(Length, factory);

			//add
			if (result is not null)
				_Items.Add(result);

			//return result
			return result;
		}

		/// <summary>
		/// Reads an optional element. On false nothing is added and the reader position is whatever
		/// Asn1Optional.Read leaves it at.
		/// </summary>
		protected bool TryRegister<T>(IAsn1Factory factory, out T result) where T : Asn1Object
		{
			EnsureNotNull(factory, nameof(factory));
			EnsureActiveReader();
			EnsureNotFrozen();

			if (!Asn1Optional.Read(_ActiveReader, factory, out result))
				return false;

			//add
			_Items.Add(result);

			return true;
		}

		protected bool TryRegisterImplicitValue<T>(int tag, out T result) where T : Asn1Object => TryRegister(new Asn1ImplicitTaggedValueFactory<T>(tag), out result);

		/// <summary>
		/// Keeps reading until the factory yields null, adding every element both to the sequence
		/// and to the returned list. A sequence with no matching element returns an empty list.
		/// </summary>
		protected IReadOnlyCollection<T> RegisterCollection<T>(Func<BinaryReader, T> factory) where T : Asn1Object
		{
			EnsureNotNull(factory, nameof(factory));
			EnsureActiveReader();
			EnsureNotFrozen();

			List<T> list = new List<T>();

			// The only exit is a null from ReadElement, so the factory has to return null once the
			// elements run out.
			while (true)
			{
				//read next element
				T result = _ActiveReader.ReadElement(Length, factory);

				//check if operation terminated
				if (result is null)
					break;

				//add
				_Items.Add(result);
				list.Add(result);
			}

			return list;
		}
		/// <summary>
		/// This overload does not require read mode; it only appends the given items, both to the
		/// sequence and to the returned list.
		/// </summary>
		protected IReadOnlyCollection<T> RegisterCollection<T>(IEnumerable<T> items) where T : Asn1Object
		{
			EnsureNotNull(items, nameof(items));
			EnsureNotFrozen();
			
			List<T> list = new List<T>();
			
			foreach (var item in items)
			{
				//add
				_Items.Add(item);
				list.Add(item);
			}

			return list;
		}

		/// <summary>
		/// Reads an implicitly tagged value with the given tag number; a null result is not added
		/// and is returned as null.
		/// </summary>
		protected Asn1ImplicitTaggedValue<T> Register<T>(int tagNumber, Asn1ImplicitTaggedValueFactory<T> factory) where T : Asn1Object
		{
			EnsureNotNull(factory, nameof(factory));
			EnsureNotFrozen();
			EnsureActiveReader();

			//read next element
			Asn1ImplicitTaggedValue<T> result = _ActiveReader.ReadElement(Length, r => Asn1ImplicitTaggedValue<T>.Read(r, tagNumber, factory));

			//add
			if (result is not null)
				_Items.Add(result);

			//return result
			return result;
		}

		/// <summary>
		/// Returns null instead of a Lazy when the tagged element is absent, so callers must check
		/// for null before using Value.
		/// </summary>
		protected Lazy<TOutput> Register<TInput, TOutput>(byte tagNumber, Asn1ImplicitTaggedValueFactory<TInput> factory, Func<Asn1ImplicitTaggedValue<TInput>, TOutput> resolver) where TInput : Asn1Object
		{
			EnsureNotNull(resolver, nameof(resolver));

			//read the tag as sequence item
			var association = Register(tagNumber, factory);

			//resolve input into output as a lazy
			return association == null ? null : new Lazy<TOutput>(() => resolver(association), LazyThreadSafetyMode.None);
		}


		/// <summary>
		/// Registers the input.
		/// </summary>
		protected TInput Register<TInput>(TInput input) where TInput : Asn1Object
		{
			EnsureNotNull(input, nameof(input));
			EnsureNotFrozen();

			_Items.Add(input);
			return input;
		}

		private void EnsureActiveReader()
		{
			if (_ActiveReader is null)
				throw new InvalidOperationException("The object is not in read mode.");
		}

		/// <summary>
		/// Registers the input.
		/// </summary>
		protected TInput Register<TInput>(byte tagNumber, TInput input) where TInput : Asn1Object
		{
			EnsureNotNull(input, nameof(input));
			EnsureNotFrozen();

			// The input is wrapped in an implicit tag, but the unwrapped input is returned.
			_Items.Add(new Asn1ImplicitTaggedValue<TInput>(tagNumber, input));
			return input;
		}

		/// <summary>
		/// Registers the input.
		/// </summary>
		protected Lazy<TResult> Register<TInput, TResult>(TInput input, Func<TInput, TResult> selector) where TInput : Asn1Object
		{
			Register(input);

			// The selector is not checked for null here; a null selector throws only when Value is
			// first read.
			return new Lazy<TResult>(() => selector(input), LazyThreadSafetyMode.None);
		}

		protected Asn1Object RegisterChoice(params IAsn1Factory[] factories)
		{
			EnsureNotNull(factories, nameof(factories));
			EnsureNotFrozen();
			EnsureActiveReader();

			// With false, a failed choice produces no unknown object in place of the element.
			Asn1Object item = Asn1Choice.Read(_ActiveReader, factories, false);
			_Items.Add(item);
			return item;
		}

		/// <summary>
		/// Creates a choice obj between all passed factories.
		/// </summary>
		protected Asn1Object RegisterChoice(IEnumerable<IAsn1Factory> factories, bool returnUnknownObjectOnFailure)
		{
			EnsureNotNull(factories, nameof(factories));
			EnsureNotFrozen();
			EnsureActiveReader();

			Asn1Object item = Asn1Choice.Read(_ActiveReader, factories, returnUnknownObjectOnFailure);
			_Items.Add(item);
			return item;
		}

		/// <summary>
		/// Registers the input.
		/// </summary>
		protected Lazy<TResult> Register<TInput, TResult>(Func<BinaryReader, TInput> inputFactory, Func<TInput, TResult> selector) where TInput : Asn1Object
		{
			// Unlike the other reading overloads, this one does not call EnsureActiveReader, so in
			// write mode it fails with a NullReferenceException instead of
			// InvalidOperationException.
			EnsureNotNull(inputFactory, nameof(inputFactory));
			EnsureNotNull(selector, nameof(selector));
			EnsureNotFrozen();

			//read next element
			TInput input = _ActiveReader.ReadElement(Length, inputFactory);

			// A missing element yields null instead of a Lazy, and nothing is added.
			if (input is null)
				return null;

			Register(input);

			return new Lazy<TResult>(() => selector(input), LazyThreadSafetyMode.None);
		}

		/// <summary>
		/// Attention: This method reads out an integer from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public Lazy<int> RegisterInt32() => Register(r => new Asn1Integer(r, Asn1IdentifierValidation.Validate), e => (int)e.Value);

		/// <summary>
		/// Attention: This method reads out an integer from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public Lazy<long> RegisterInt64() => Register(r => new Asn1Integer(r, Asn1IdentifierValidation.Validate), e => (long)e.Value);
	    
	    /// <summary>
		/// Attention: This method reads out an integer from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public Lazy<byte> RegisterByte() => Register(r => new Asn1Integer(r, Asn1IdentifierValidation.Validate), e => (byte)e.Value);

	    /// <summary>
		/// Attention: This method reads out an integer from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public Lazy<short> RegisterInt16() => Register(r => new Asn1Integer(r, Asn1IdentifierValidation.Validate), e => (short)e.Value);

		/// <summary>
		/// Attention: This method reads out an integer from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public Lazy<BigInteger> RegisterBigInteger() => Register(r => new Asn1Integer(r, Asn1IdentifierValidation.Validate), e => e.Value);

		/// <summary>
		/// Attention: This method reads out an integer from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public Lazy<T> RegisterBigInteger<T>(Func<Asn1Integer, T> evaluator) => Register(r => new Asn1Integer(r, Asn1IdentifierValidation.Validate), e => evaluator is null ? throw new ArgumentNullException(nameof(evaluator)) : evaluator(e));

		/// <summary>
		/// Attention: This method reads out an Asn1Time from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public Lazy<DateTimeOffset> RegisterDateTime(Asn1TimeType type)
		{
			switch (type)
			{
				case Asn1TimeType.General:
					return Register(r => new Asn1GeneralTime(r, Asn1IdentifierValidation.Validate), e => e.TypedValue);
				case Asn1TimeType.Universal:
					return Register(r => new Asn1UniversalTime(r, Asn1IdentifierValidation.Validate), e => e.TypedValue);
				default:
					throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}
		}

		/// <summary>
		/// Attention: This method reads out an Asn1Time from the stream.
		/// Call the methods in the same order of the encoding format.
		/// This method trys to read, if successful it returns true, false otherwise.
		/// </summary>
		/// <returns>Returns true if the item exists. Returns false if the item does not exist.</returns>
		public bool TryRegister(Asn1TimeType type, out Lazy<DateTimeOffset> result)
		{
			IAsn1Factory factory;

			switch (type)
			{
				case Asn1TimeType.General:
					factory = Asn1Factory<Asn1GeneralTime>.Default;
					break;
				case Asn1TimeType.Universal:
					factory = Asn1Factory<Asn1UniversalTime>.Default;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}

			//read next value as datetime
			if (TryRegister(factory, out Asn1Time time))
			{
				//register to result instance
				result = new Lazy<DateTimeOffset>(() => time.TypedValue);
				return true;
			}

			result = null;
			return false;
		}

		/// <summary>
		/// Attention: This method reads out an Streaming OctetString from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public Lazy<Stream> RegisterStreamingOctetString() => Register(r => new Asn1StreamingOctetString(r, Asn1IdentifierValidation.Validate), e => e.GetValueAsStream());

		/// <summary>
		/// Attention: This method reads out an Octet String from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public Lazy<byte[]> RegisterOctetString() => Register(r => new Asn1OctetString(r, Asn1IdentifierValidation.Validate), e => e.GetValue());

		/// <summary>
		/// Attention: This method reads out an object identifier from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public OidSlim RegisterObjectIdentifier(Asn1IdentifierValidation validationMode = Asn1IdentifierValidation.Validate) => Register(r => new Asn1ObjectIdentifier(r, validationMode)).Value;

		/// <summary>
		/// Attention: This method reads out an boolean from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public bool RegisterBoolean() => Register(r => new Asn1Boolean(r, Asn1IdentifierValidation.Validate)).Value;

		/// <summary>
		/// Attention: This method reads out an unknown object from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public void RegisterUnknownObject() => Register(r => new Asn1UnknownObject(r, Asn1IdentifierValidation.Ignore));

		/// <summary>
		/// Attention: This method reads out an unknown object from the stream.
		/// Call the methods in the same order of the encoding format.
		/// This method trys to read, if successful it returns true, false otherwise.
		/// </summary>
		/// <returns>Returns true if the item exists. Returns false if the item does not exist.</returns>
		public bool TryRegisterUnknownObject() => TryRegister(Asn1Factory.UnknownObjectFactory, out Asn1UnknownObject _);

		/// <summary>
		/// Attention: This method reads out string from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public Lazy<string> Register(Asn1StringType stringType)
		{
			switch (stringType)
			{
				case Asn1StringType.BmpString:
					return Register(r => new Asn1BmpString(r, Asn1IdentifierValidation.Validate), e => e.Value);
				case Asn1StringType.UniversalString:
					return Register(r => new Asn1UniversalString(r, Asn1IdentifierValidation.Validate), e => e.Value);
				case Asn1StringType.VideoTexString:
					return Register(r => new Asn1VideotexString(r, Asn1IdentifierValidation.Validate), e => e.Value);
				case Asn1StringType.VisibleString:
					return Register(r => new Asn1VisibleString(r, Asn1IdentifierValidation.Validate), e => e.Value);
				case Asn1StringType.PrintableString:
					return Register(r => new Asn1PrintableString(r, Asn1IdentifierValidation.Validate), e => e.Value);
				case Asn1StringType.Utf8String:
					return Register(r => new Asn1Utf8String(r, Asn1IdentifierValidation.Validate), e => e.Value);
				case Asn1StringType.IA5String:
					return Register(r => new Asn1IA5String(r, Asn1IdentifierValidation.Validate), e => e.Value);
				case Asn1StringType.GraphicString:
					return Register(r => new Asn1GraphicString(r, Asn1IdentifierValidation.Validate), e => e.Value);
				default:
					throw new ArgumentOutOfRangeException(nameof(stringType), stringType, null);
			}
		}

		/// <summary>
		/// Attention: This method reads out an enum from the stream.
		/// Call the methods in the same order of the encoding format.
		/// </summary>
		public T RegisterEnum<T>() where T : Enum => (T)Enum.ToObject(typeof(T), (int)Register(r => new Asn1Enumerated(r, Asn1IdentifierValidation.Validate)).Value);

		/// <summary>
		/// Registers a long integer.
		/// </summary>
		public Lazy<long> Register(long value) => Register(new Asn1Integer(value), e => value);

		/// <summary>
		/// Registers a byte as integer.
		/// </summary>
		public Lazy<byte> Register(byte value) => Register(new Asn1Integer(value), e => value);

		/// <summary>
		/// Registers an octet string.
		/// </summary>
		public Lazy<byte[]> RegisterOctetString(byte[] value) => Register(new Asn1OctetString(value), e => value);

		/// <summary>
		/// Registers a standard integer.
		/// </summary>
		public Lazy<int> Register(int value) => Register(new Asn1Integer(value), e => value);

		/// <summary>
		/// Registers a big integer.
		/// </summary>
		public Lazy<BigInteger> Register(BigInteger value) => Register(new Asn1Integer(value), e => value);

		/// <summary>
		/// Registers a big integer.
		/// </summary>
		public Lazy<T> Register<T>(BigInteger value, Func<Asn1Integer, T> evaluator) => Register(new Asn1Integer(value), v => evaluator is null ? throw new ArgumentNullException(nameof(evaluator)) : evaluator(v));

		/// <summary>
		/// Registers a time value of the given time type.
		/// </summary>
		public Lazy<DateTimeOffset> Register(DateTimeOffset value, Asn1TimeType type)
		{
			switch (type)
			{
				case Asn1TimeType.General:
					return Register(new Asn1GeneralTime(value), e => value);
				case Asn1TimeType.Universal:
					return Register(new Asn1UniversalTime(value), e => value);
				default:
					throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}
		}

		/// <summary>
		/// Registers a universal time value.
		/// </summary>
		public Lazy<DateTimeOffset> RegisterUniversalTime(DateTimeOffset value) => Register(new Asn1UniversalTime(value), e => value);

		/// <summary>
		/// Registers a string of the given string type.
		/// </summary>
		public Lazy<string> Register(string value, Asn1StringType stringType)
		{
			switch (stringType)
			{
				case Asn1StringType.BmpString:
					return Register(new Asn1BmpString(value), s => value);
				case Asn1StringType.UniversalString:
					return Register(new Asn1UniversalString(value), s => value);
				case Asn1StringType.VideoTexString:
					return Register(new Asn1VideotexString(value), s => value);
				case Asn1StringType.VisibleString:
					return Register(new Asn1VisibleString(value), s => value);
				case Asn1StringType.PrintableString:
					return Register(new Asn1PrintableString(value), s => value);
				case Asn1StringType.Utf8String:
					return Register(new Asn1Utf8String(value), s => value);
				case Asn1StringType.IA5String:
					return Register(new Asn1IA5String(value), s => value);
				case Asn1StringType.GraphicString:
					return Register(new Asn1GraphicString(value), s => value);
				default:
					throw new ArgumentOutOfRangeException(nameof(stringType), stringType, null);
			}
		}

		/// <summary>
		/// Registers an object identifier.
		/// </summary>
		public OidSlim Register(OidSlim value) => Register(new Asn1ObjectIdentifier(value)).Value;

		/// <summary>
		/// Registers a boolean.
		/// </summary>
		public bool Register(bool value) => Register(new Asn1Boolean(value)).Value;

		/// <summary>
		/// Registers an unknown object with its raw data.
		/// </summary>
		public void RegisterUnknownObject(Identifier identifier, byte[] rawData) => Register(new Asn1UnknownObject(identifier, rawData));

		/// <summary>
		/// Registers an enum value.
		/// </summary>
		public T RegisterEnum<T>(T value) where T : Enum
		{
			// The enum value goes through Int64, so underlying types up to long keep their value.
			_ = Register(new Asn1Enumerated((BigInteger)Convert.ToInt64(value)));
			return value;
		}

		/// <summary>
		/// Ensures that the sequence is not changed.
		/// </summary>
		protected void Freeze()
		{
			// A sequence can be frozen only once; a second call throws.
			EnsureNotFrozen();

			//calculate the length according to all items
			_CalculatedLength = new Length(!_Items.Any(x => x.IsIndefiniteForm) ? _Items.Sum(x => x.GetByteCount()) : null, Length.UseLongFormat);

			//force disposal of the reader
			_ActiveReader?.Dispose();
			_ActiveReader = null;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private void EnsureNotFrozen()
		{
			// Every mutating Register path calls this, so items cannot change after the length has
			// been computed.
			if (_CalculatedLength.HasValue)
				ThrowAlreadyFrozenException();
		}

		private static void ThrowAlreadyFrozenException() => throw new InvalidOperationException("The object is already locked down. Further changes are not possible.");
	}
}
