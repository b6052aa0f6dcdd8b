/*
 * Exception raised for ASN.1 data that no factory could read; it carries only a message.
 */
using System;

namespace Brarebex.Asn1.Primitives
{
    public sealed class Asn1Exception : Exception
    {
        public Asn1Exception(string message)
            : base(message)
        {

        }
    }
}
