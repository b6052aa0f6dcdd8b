/*
 * Checks the low-level DER and BER primitives against fixed hex: object and relative object
 * identifiers, integers, sets, and the streaming encoder writing an indefinite-length octet
 * string. Each encoding is also read back, so encoder and decoder are checked against the same
 * bytes.
 */
using System;
using System.IO;
using Brarebex.Asn1.Primitives;
using Xunit;

namespace Security.Tests
{
    public class Asn1PrimitivesTests
    {
        /// <summary>
        /// Builds a reader straight from hex; spaces must be removed first because FromHexString
        /// rejects them.
        /// </summary>
        private static BinaryReader Reader(string hex) => new BinaryReader(new MemoryStream(Convert.FromHexString(hex)));

        [Fact]
        public void EncodesAndDecodesPrimitives()
        {
            var oid = new Asn1ObjectIdentifier(new OidSlim("1.2.840.113549.1.1.11"));
            Assert.Equal("06092A864886F70D01010B", Convert.ToHexString(oid.Save()));
            Assert.Equal("1.2.840.113549.1.1.11", new Asn1ObjectIdentifier(Reader("06092A864886F70D01010B")).Value.ToString());
            // Both first arcs combine into one value, 40 × 2 + 999 = 1079, which needs two
            // base-128 bytes: 8 × 128 + 55.
            Assert.Equal("0603883701", Convert.ToHexString(new Asn1ObjectIdentifier(new OidSlim("2.999.1")).Save()));
            Assert.Equal("2.999.1", new Asn1ObjectIdentifier(Reader("0603883701")).Value.ToString());
            // A relative identifier has no combined first arc, so 8571 is read as its own arc.
            Assert.Equal("8571.3.2", new Asn1RelativeObjectIdentifier(Reader("0D04C27B0302")).Value.ToString());

            // 128 has its top bit set, so DER adds a leading zero byte to keep it positive, which
            // gives two content bytes.
            Assert.Equal("02020080", Convert.ToHexString(new Asn1Integer(128).Save()));
            Assert.Equal(128, (int)new Asn1Integer(Reader("02020080")).Value);
        }

        [Fact]
        public void EncodesAndDecodesSet()
        {
            Assert.Equal("3103020101", Convert.ToHexString(new Asn1Set(new Asn1Integer(1)).Save()));

            // Reading a set needs a factory that creates its element type.
            var set = new Asn1Set(Reader("3103020101"), Asn1Factory<Asn1Integer>.Default);
            Assert.Equal(1, (int)Assert.IsType<Asn1Integer>(Assert.Single(set.Items)).Value);
        }

        [Fact]
        public void StreamsIndefiniteLengthOctetString()
        {
            var output = new MemoryStream();
            // The calls must come in order: Encode starts the empty octet string and waits, Insert
            // adds one chunk, and Continue closes it.
            using (var encoder = new Asn1Encoder(output))
            {
                Assert.Equal(EncoderState.WaitingForContent, encoder.Encode(new Asn1OctetString()));
                encoder.Insert(new Asn1OctetString(new byte[] { 1, 2, 3 }));
                Assert.Equal(EncoderState.Finished, encoder.Continue());
            }

            // The output is a constructed octet string with indefinite length, holding one
            // primitive chunk and closed by an end-of-contents marker.
            Assert.Equal("2480040301020300 00".Replace(" ", ""), Convert.ToHexString(output.ToArray()));

            var read = new Asn1OctetString(Reader("2480040301020300 00".Replace(" ", "")));
            // The reader records the indefinite form, and GetValue joins the chunks into one
            // value.
            Assert.True(read.IsIndefiniteForm);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.GetValue());
        }
    }
}
