/*
 * Adds a Distinct overload that removes duplicates by a key picked from each element. It wraps the
 * selector in an equality comparer and hands that comparer to LINQ's Distinct. LINQ's Distinct
 * keeps the first element seen for each key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Brarebex.Security.Cryptography.Keys
{
    internal static class EnumerableExtension
    {
        // DistinctBy is missing in .NETCore 2.0
        [DebuggerStepThrough]
        public static IEnumerable<TInput> Distinct<TInput, TSelector>(this IEnumerable<TInput> input, Func<TInput, TSelector> selector)
        {
            // For example, selecting each item's Id from items with Ids 1, 2, 1 yields the first
            // two items only.
            return input.Distinct(new DistinctComparer<TInput, TSelector>(selector));
        }

        private sealed class DistinctComparer<TInput, TSelector> : IEqualityComparer<TInput>
        {
            private readonly Func<TInput, TSelector> _Selector;
            private readonly IEqualityComparer<TSelector> _Comparer;

            public DistinctComparer(Func<TInput, TSelector> selector, IEqualityComparer<TSelector> comparer = null)
            {
                _Selector = selector;
                // With no comparer given, keys are compared using their type's default equality.
                _Comparer = comparer ?? EqualityComparer<TSelector>.Default;
            }

            public bool Equals(TInput x, TInput y)
            {
                // The selector runs again on every comparison and hash, so it should be cheap and
                // return the same key each time.
                return _Comparer.Equals(_Selector(x), _Selector(y));
            }

            public int GetHashCode(TInput obj)
            {
                return _Comparer.GetHashCode(_Selector(obj));
            }
        }
    }
}
