/*
 * Returns a sequence as a read-only collection, reusing it if it already is one or else copying it
 * into an array, so lazy queries run once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Brarebex.EvdaDor.UI.Common
{
    public static class EnumerableExtension
    {
        [DebuggerStepThrough]
        public static IReadOnlyCollection<T> MaterializeIfRequired<T>(this IEnumerable<T> instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException(nameof(instance));
            }

            return instance as IReadOnlyCollection<T> ?? instance.ToArray();
        }
    }
}
