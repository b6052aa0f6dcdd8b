/*
 * Declares a public class with no members, state or behavior.
 */
using System.Linq.Expressions;
using Brarebex.Asn1.Primitives;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne
{
    public class ExpectedIdentifier
    {
    }
}
