using System;
using System.Collections.Concurrent;

namespace Brarebex.Configuration
{
    /// <summary>
    /// The configuration element types registered by the dynamic collections, with the type names
    /// under which serializers may name them.
    /// </summary>
    public static class ConfigurationKnownTypes
    {
        private static readonly ConcurrentDictionary<Type, string> _Names = new ConcurrentDictionary<Type, string>();

        internal static void Register(Type type)
        {
            _Names[type] = type.FullName + ", " + type.Assembly.GetName().Name;
        }

        /// <summary>
        /// Gives the name ("Namespace.Type, Assembly") of a registered type.
        /// </summary>
        public static bool TryGetName(Type type, out string name)
        {
            return _Names.TryGetValue(type, out name);
        }
    }
}
