/*
 * Collection of action references keyed by each element's runtime type, so two references of the
 * same concrete type share one key. Requesting the key of a null element throws
 * ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailValidation.Extensibility
{
    public sealed class ActionReferenceCollection : DynamicConfigurationElementCollection<ActionReference, Type>
    {
        public ActionReferenceCollection()
        {
        }

        public ActionReferenceCollection(IEnumerable<ActionReference> items) : base(items)
        {
        }

        protected override object GetElementKey(ActionReference element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            return element.GetType();
        }
    }
}
