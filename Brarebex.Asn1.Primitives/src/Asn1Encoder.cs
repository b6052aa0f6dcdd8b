/*
 * Writes ASN.1 objects through an explicit stack instead of recursion, writing identifier and
 * length before pushing children. Encoding can pause and return WaitingForContent, either when an
 * Asn1MissingElement placeholder is popped or when a deferred constructed object has no content
 * yet. The unfinished work stays on the stack: Insert encodes a new object on top of it, and
 * Continue resumes draining the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    /// <summary>
    /// ASN.1 object encoder.
    /// </summary>
    public class Asn1Encoder : IDisposable
    {
        private readonly BinaryWriter _Writer;
        private readonly bool _OwnWriter;
        /// <summary>
        /// Objects still to be written; the top is written next, and the stack survives a paused
        /// call.
        /// </summary>
        private readonly Stack<Asn1Object> _EncoderStack = new Stack<Asn1Object>();

        /// <summary>
        /// Initializes the encoder.
        /// </summary>
        public Asn1Encoder(Stream stream)
        {
            // leaveOpen is true, so disposing the encoder closes the writer but leaves the
            // caller's stream open.
            _Writer = new BinaryWriter(stream, System.Text.Encoding.UTF8, true);
            _OwnWriter = true;
        }

        /// <summary>
        /// Initializes the encoder.
        /// </summary>
        public Asn1Encoder(BinaryWriter writer)
        {
            _Writer = writer;
            _OwnWriter = false;
        }

        public EncoderState Encode(Asn1Object asn1Object)
        {
            _EncoderStack.Push(asn1Object);

            // An offset of 0 drains the whole stack.
            return Encode(0);
        }

        private EncoderState Encode(int offset)
        {
            while (_EncoderStack.Count > offset)
            {
                var item = _EncoderStack.Pop();
                if (item is Asn1MissingElement)
                {
                    // The placeholder has already been popped, so a later Continue goes on with
                    // the entries below it.
                    return EncoderState.WaitingForContent;
                }

                item.Identifier.Save(_Writer);
                item.Length.Save(_Writer);
                if (item is IAsn1ConstructedObject constructed && constructed.HasItems)
                {
                    var items = constructed.Items;
                    // A length without a value is indefinite, so a terminator is pushed first and
                    // pops only after all the children.
                    if (!item.Length.Value.HasValue) 
                    {
                        _EncoderStack.Push(Asn1Terminator.Default);
                    }
                    if (constructed is IAsn1DeferredContent deferredConstruct && deferredConstruct.IsWaitingForContent)
                    {
                        // The header and any terminator are already written; the children are not
                        // yet on the stack.
                        return EncoderState.WaitingForContent;
                    }

                    if (items != null)
                    {
                        for (int i = items.Count - 1; i >= 0; i--)
                        {
                            // Pushed in reverse so items[0] pops and is written first.
                            _EncoderStack.Push(items[i]);
                        }
                    }
                    else
                    {
                        item.SaveBody(_Writer);
                    }
                }
                else
                {
                    item.SaveBody(_Writer);
                }
            }
            return EncoderState.Finished;
        }

        public EncoderState Insert(Asn1Object asn1Object)
        {
            _EncoderStack.Push(asn1Object);
            // Only entries above the current depth are drained. If a terminator is waiting, the
            // count is 2 and the offset 1, so the inserted object and its children are written
            // while the terminator stays for Continue.
            return Encode(_EncoderStack.Count - 1);
        }

        public EncoderState Continue() => Encode(0);

        public void Dispose()
        {
            // Only a writer created by this encoder is disposed.
            if (_OwnWriter)
            {
                _Writer.Dispose();
            }
        }
    }
}
