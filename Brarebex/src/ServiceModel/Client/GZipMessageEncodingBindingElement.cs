/*
 * Wraps another message encoding so that WCF messages travel gzip-compressed: the element hands
 * out a factory whose encoder compresses what the inner encoder writes and decompresses before the
 * inner encoder reads. When channels are built, the element adds itself to the binding parameters,
 * where the transport finds it. Reader quotas and the message version come from the inner element,
 * so settings made there still apply. The wire content type is always application/x-gzip, while
 * the inner encoder is always called with its own content type.
 */
namespace Brarebex.ServiceModel.Client
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.ServiceModel.Channels;
    using System.Xml;

    /// <summary>
    /// A message encoding that gzips the messages of an inner encoding (see CommonBindings.ConfigureBindingForGzip).
    /// </summary>
    public sealed class GZipMessageEncodingBindingElement : MessageEncodingBindingElement
    {
        private readonly MessageEncodingBindingElement _InnerBindingElement;

        public GZipMessageEncodingBindingElement(MessageEncodingBindingElement innerBindingElement)
        {
            _InnerBindingElement = innerBindingElement ?? throw new ArgumentNullException(nameof(innerBindingElement));
        }

        public override MessageVersion MessageVersion
        {
            get { return _InnerBindingElement.MessageVersion; }
            set { _InnerBindingElement.MessageVersion = value; }
        }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            // The inner factory's encoder is fetched once, and a single GZipMessageEncoder is
            // created per factory and shared through Encoder.
            return new GZipMessageEncoderFactory(_InnerBindingElement.CreateMessageEncoderFactory().Encoder);
        }

        public override BindingElement Clone()
        {
            // The inner element is cloned too, so changing the copy's inner settings leaves this
            // element's unchanged.
            return new GZipMessageEncodingBindingElement((MessageEncodingBindingElement)_InnerBindingElement.Clone());
        }

        public override T GetProperty<T>(BindingContext context)
        {
            // Only reader quotas are answered by the inner element; every other property is asked
            // of the base.
            return typeof(T) == typeof(XmlDictionaryReaderQuotas) ? _InnerBindingElement.GetProperty<T>(context) : base.GetProperty<T>(context);
        }

        /// <summary>
        /// The transport finds its message encoding among the binding parameters.
        /// </summary>
        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelFactory<TChannel>();
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelListener<TChannel>();
        }

        private sealed class GZipMessageEncoderFactory : MessageEncoderFactory
        {
            private readonly MessageEncoder _Encoder;

            public GZipMessageEncoderFactory(MessageEncoder innerEncoder)
            {
                _Encoder = new GZipMessageEncoder(innerEncoder);
            }

            public override MessageEncoder Encoder => _Encoder;

            public override MessageVersion MessageVersion => _Encoder.MessageVersion;
        }

        private sealed class GZipMessageEncoder : MessageEncoder
        {
            private const string GZipContentType = "application/x-gzip";
            private readonly MessageEncoder _InnerEncoder;

            public GZipMessageEncoder(MessageEncoder innerEncoder)
            {
                _InnerEncoder = innerEncoder;
            }

            public override string ContentType => GZipContentType;

            public override string MediaType => GZipContentType;

            public override MessageVersion MessageVersion => _InnerEncoder.MessageVersion;

            public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
            {
                byte[] data;
                // The whole buffered message is decompressed into a new array before anything is
                // handed on.
                using (var gzip = new GZipStream(new MemoryStream(buffer.Array, buffer.Offset, buffer.Count), CompressionMode.Decompress))
                {
                    data = gzip.GetAllBytes();
                }

                // The compressed buffer is no longer needed once decompressed, so it goes back to
                // the manager before a pooled buffer is taken for the plain bytes.
                bufferManager.ReturnBuffer(buffer.Array);

                var innerBuffer = bufferManager.TakeBuffer(data.Length);
                Buffer.BlockCopy(data, 0, innerBuffer, 0, data.Length);

                // The segment covers data.Length bytes only, because TakeBuffer may give a larger
                // array; the inner content type is passed because contentType here names gzip.
                return _InnerEncoder.ReadMessage(new ArraySegment<byte>(innerBuffer, 0, data.Length), bufferManager, _InnerEncoder.ContentType);
            }

            public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
            {
                // Decompression happens on the fly as the inner encoder reads through the
                // GZipStream.
                return _InnerEncoder.ReadMessage(new GZipStream(stream, CompressionMode.Decompress), maxSizeOfHeaders, _InnerEncoder.ContentType);
            }

            public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
            {
                // The inner message is written at offset 0; messageOffset applies only to the
                // compressed result, so offset 4 and 300 compressed bytes take a buffer of at
                // least 304 bytes with the data at 4 to 303.
                var plain = _InnerEncoder.WriteMessage(message, maxMessageSize, bufferManager, 0);
                var compressed = new MemoryStream();
                // leaveOpen keeps the MemoryStream usable after the GZipStream is disposed, which
                // must happen first so the gzip trailer is written.
                using (var gzip = new GZipStream(compressed, CompressionMode.Compress, true))
                {
                    gzip.Write(plain.Array, plain.Offset, plain.Count);
                }

                bufferManager.ReturnBuffer(plain.Array);

                var length = (int)compressed.Length;
                var buffer = bufferManager.TakeBuffer(messageOffset + length);
                // GetBuffer avoids copying; only its first length bytes are valid.
                Buffer.BlockCopy(compressed.GetBuffer(), 0, buffer, messageOffset, length);

                return new ArraySegment<byte>(buffer, messageOffset, length);
            }

            public override void WriteMessage(Message message, Stream stream)
            {
                // The caller's stream stays open; disposing gzip writes the trailer before the
                // flush.
                using (var gzip = new GZipStream(stream, CompressionMode.Compress, true))
                {
                    _InnerEncoder.WriteMessage(message, gzip);
                }

                stream.Flush();
            }
        }
    }
}
