/*
 * Collection of filter references keyed by each element's runtime type, so references of the same
 * concrete class share one key. Requesting the key of a null element throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailValidation.Extensibility
{
    public sealed class FilterReferenceCollection : DynamicConfigurationElementCollection<FilterReference, Type>
    {
        public FilterReferenceCollection()
        {
        }

        public FilterReferenceCollection(IEnumerable<FilterReference> items) : base(items)
        {
        }

        protected override object GetElementKey(FilterReference element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            return element.GetType();
        }
    }
}
