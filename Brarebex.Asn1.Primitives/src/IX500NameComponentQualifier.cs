/*
 * Describes a name component kind known by an Oid, a settable Name, a full name and alternative
 * names. It can read its content, create a string value and be cloned.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using Brarebex.Asn1.Primitives;
namespace Brarebex.Asn1.Primitives
{
    public interface IX500NameComponentQualifier : IEquatable<IX500NameComponentQualifier>, IEquatable<string>
    {
        string Oid { get;}
        string Name { get; set; }
        string FullName { get;}
        string[] AlternativeNames { get; }

        Asn1Object ReadContent(BinaryReader reader);
        Asn1BasicString Create(string value, bool forceUtf8);

        IX500NameComponentQualifier Clone();
    }
}
