/*
 * Shorthand for a binding whose source passes through EvaluateConditionConverter with
 * ReturnTrueIfStringIsNotNullOrEmpty, sparing markup from naming converter and parameter each
 * time.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class TrueIfStringIsNotNullOrEmptyBinding : BindingDecoratorBase
    {
        public TrueIfStringIsNotNullOrEmptyBinding(PropertyPath path)
        {
            Path = path;
        }

        public TrueIfStringIsNotNullOrEmptyBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Overwrites any Converter or ConverterParameter set in markup before the base creates
            // the value.
            Converter = new EvaluateConditionConverter();
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnTrueIfStringIsNotNullOrEmpty;

            return base.ProvideValue(serviceProvider);
        }
    }
}
