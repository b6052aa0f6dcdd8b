/*
 * Keeps one process-wide set of types that serialization code can ask for as known types and map
 * to and from their short names. Every read and write goes through the same lock object, so
 * registering types and looking them up can run on different threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;

using Brarebex.Collections.Generic;

namespace Brarebex.EvdaDor.WebServices
{
	public static class KnownTypesManager
	{
		private static readonly HashSet<Type> _KnownTypes = new HashSet<Type>();

		private static readonly object _KnownTypesLock = new object();

		public static IEnumerable<Type> GetKnownTypes(ICustomAttributeProvider provider)
		{
			lock (_KnownTypesLock)
			{
				// Returns a copy, so the caller can enumerate it after the lock is released while
				// other threads keep registering.
				return _KnownTypes.ToList();
			}
		}

		public static bool TryGetTypeName(Type type, out string typeName)
		{
			lock (_KnownTypesLock)
			{
				if (_KnownTypes.Contains(type))
				{
					typeName = type.Name;
					return true;
				}

				typeName = null;
				return false;
			}
		}

		public static bool TryGetType(string name, out Type result)
		{
			lock (_KnownTypesLock)
			{
				// Matches on Type.Name only, so if two registered types share a short name,
				// whichever the set yields first wins.
				result = _KnownTypes.FirstOrDefault(t => t.Name == name);

				return result != null;
			}
		}

		public static void RegisterKnownTypes(IEnumerable<Type> types)
		{
			if (types == null)
				throw new ArgumentNullException(nameof(types));

			lock (_KnownTypesLock)
			{
				// Skips types already in the set, so registering the same type twice is harmless.
				_KnownTypes.AddRange(types.Except(_KnownTypes), false);
			}
		}

		public static void RegisterKnownTypes(params Type[] types)
		{
			RegisterKnownTypes((IEnumerable<Type>)types);
		}
	}
}
