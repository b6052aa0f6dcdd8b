/*
 * A module-level attribute, applied at most once, that records an integer Version passed to its
 * constructor.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed partial class RefSafetyRulesAttribute : Attribute
    {
        public RefSafetyRulesAttribute(Int32 c) => Version = c;

        public readonly Int32 Version;
    }
}
