/*
 * Holds a certificate serial number as a byte array. Values are compared byte by byte and hashed,
 * printed as uppercase hex, and parsed back from hex. They can be built from bytes, from an
 * Asn1Integer's raw value, or from an X509Certificate2, whose little-endian serial is reversed
 * first.
 */
using System;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public readonly struct CertificateSerialNumber : IEquatable<CertificateSerialNumber>
    {
        /// <summary>
        /// Is null in a default-constructed value; GetHashCode returns 0 for that case.
        /// </summary>
        private readonly byte[] _SerialNumber;

        public CertificateSerialNumber(byte[] serialNumber)
        {
            // The array is kept by reference, so later changes to it by the caller change this
            // serial number.
            _SerialNumber = serialNumber ?? throw new ArgumentNullException(nameof(serialNumber));
        }

        internal CertificateSerialNumber(Asn1Integer value)
        {
            _SerialNumber = value.GetRawValue();
        }

        public CertificateSerialNumber(X509Certificate2 certificate)
        {
            if (certificate == null)
                throw new ArgumentNullException(nameof(certificate));

            var bytes = certificate.GetSerialNumber();

            // GetSerialNumber returns little-endian bytes. Reversing them makes {0x34, 0x12} into
            // {0x12, 0x34}, which prints as "1234" in the order the certificate shows.
            Array.Reverse(bytes);

            _SerialNumber = bytes;
        }

        internal Asn1Integer ToAsn1Integer()
        {
            return new Asn1Integer(_SerialNumber);
        }

        /// <summary>
        /// Equal only when lengths match and every byte matches at the same position, so leading
        /// zero bytes make two numbers differ.
        /// </summary>
        public bool Equals(CertificateSerialNumber other)
        {
            if (_SerialNumber.Length != other._SerialNumber.Length)
                return false;

            for (var i = 0; i < _SerialNumber.Length; i++)
            {
                if (_SerialNumber[i] != other._SerialNumber[i])
                    return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            return obj is CertificateSerialNumber number && Equals(number);
        }

        public override int GetHashCode()
        {
            if (_SerialNumber == null)
                return 0;

            var hash = 17;

            foreach (var value in _SerialNumber)
            {
                // The {0x01} array hashes to 17 * 31 + 1 = 528. Overflow wraps instead of
                // throwing.
                hash = unchecked(hash * 31 + value);
            }

            return hash;
        }

        public static bool operator ==(CertificateSerialNumber left, CertificateSerialNumber right) => left.Equals(right);

        public static bool operator !=(CertificateSerialNumber left, CertificateSerialNumber right) => !left.Equals(right);

        public static explicit operator CertificateSerialNumber(X509Certificate2 certificate) => new CertificateSerialNumber(certificate);

        public static CertificateSerialNumber Parse(string input) => new CertificateSerialNumber(HexToBytes(input));

        public override string ToString()
        {
            var builder = new StringBuilder();

            for (int i = 0; i < _SerialNumber.Length; i++)
            {
                // Each byte becomes two uppercase hex digits: {0x0A, 0xFF} gives "0AFF".
                builder.AppendFormat(CultureInfo.InvariantCulture, "{0:X2}", _SerialNumber[i]);
            }

            return builder.ToString();
        }

        private static byte[] HexToBytes(string hexString)
        {
            // An empty string is rejected with the same ArgumentNullException as null.
            if (string.IsNullOrEmpty(hexString))
                throw new ArgumentNullException(nameof(hexString));

            // Each byte needs exactly two hex digits, so an odd-length string is rejected.
            if (hexString.Length % 2 != 0)
                throw new ArgumentException("The length of the serial number must be a multiple of 2", nameof(hexString));

            var bytes = new byte[hexString.Length / 2];

            for (int i = 0; i < bytes.Length; i++)
            {
                // HexNumber accepts either letter case, so "1A2b" gives {0x1A, 0x2B}. A non-hex
                // pair throws FormatException.
                bytes[i] = byte.Parse(hexString.Substring(i * 2, 2), NumberStyles.HexNumber);
            }

            return bytes;
        }
    }
}
