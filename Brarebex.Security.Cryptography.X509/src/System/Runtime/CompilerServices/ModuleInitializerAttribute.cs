namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Marks a method the runtime runs once when the assembly is first used; netstandard2.0 lacks
    /// the attribute, the compiler knows it by name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
