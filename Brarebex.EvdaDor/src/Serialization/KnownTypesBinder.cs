/*
 * Serialization binder that maps types to names and back only through KnownTypesManager and
 * ConfigurationKnownTypes.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

using Brarebex.Collections.Generic;
using Brarebex.Configuration;
using Brarebex.EvdaDor.WebServices;



namespace Brarebex.EvdaDor.Serialization
{
    public class KnownTypesBinder : SerializationBinder
    {
        public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            // No assembly name is written, so reading must resolve the type from typeName alone. A
            // type that neither registry knows gets a null name.
            assemblyName = null;
            if (!KnownTypesManager.TryGetTypeName(serializedType, out typeName))
            {
                if (!ConfigurationKnownTypes.TryGetName(serializedType, out typeName))
                {
                    typeName = null;
                }
            }
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            // The registry lookup by name comes first, and the assembly name plays no part in it.
            if (KnownTypesManager.TryGetType(typeName, out Type type))
            {
                return type;
            }
            // Fallback: the assembly is loaded, but the type it yields is returned only if a
            // registry also knows it. Otherwise, or when there is no assembly name,
            // InvalidOperationException is thrown.
            if (assemblyName.IsNotNullOrEmpty())
            {
                var loadedType = Assembly.Load(assemblyName).GetType(typeName);
                if (loadedType != null && IsKnownType(loadedType))
                {
                    return loadedType;
                }
            }

            throw new InvalidOperationException("Cannot resolve type.");
        }

        private static bool IsKnownType(Type type)
        {
            return KnownTypesManager.TryGetTypeName(type, out _) || ConfigurationKnownTypes.TryGetName(type, out _);
        }
    }
}
