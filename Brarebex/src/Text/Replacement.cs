/*
 * Defines a named value with a flag for whether it needs HTML encoding, and a collection that
 * looks these values up by name.
 */
using System;

namespace Brarebex.Text
{
    public class Replacement
    {
        public string Name { get; private set; }

        public object? Value { get; private set; }

        public bool IsHtmlEncodingRequired { get; private set; }

        public Replacement(string name, object? value, bool isHtmlEncodingRequired = true)
        {
            // Both null and empty names are rejected, but either case is reported as
            // ArgumentNullException.
            if (string.IsNullOrEmpty(name)) { throw new ArgumentNullException(nameof(name)); }

            Name = name;
            Value = value;
            IsHtmlEncodingRequired = isHtmlEncodingRequired;
        }
    }

    public class ReplacementCollection: InfiniTec.Collection.Generic.KeyedCollection<string, Replacement>
    {
        public void Add(string name, object? replacement, bool isHtmlEncodingRequired = true)
        {
            Add(new Replacement(name, replacement, isHtmlEncodingRequired));
        }

        /// <summary>
        /// The key selector makes each replacement's Name its lookup key in the collection.
        /// </summary>
        public ReplacementCollection(): base((replacement) => replacement.Name)
        {
        }

        public ReplacementCollection(System.Collections.Generic.IEnumerable<Replacement> items): this()
        {
            // A null sequence throws; otherwise every item is added through AddRange.
            if (items == null) { throw new ArgumentNullException(nameof(items)); }

            AddRange(items);
        }
    }
}
