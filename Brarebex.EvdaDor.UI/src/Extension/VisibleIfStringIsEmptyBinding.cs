/*
 * Binding shorthand that pairs EvaluateConditionConverter with ReturnVisibleIfStringIsEmpty, a
 * behaviour distinct from the ReturnVisibleIfStringIsNullOrEmpty used by
 * VisibleIfStringIsNullOrEmptyBinding.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfStringIsEmptyBinding : BindingDecoratorBase
    {
        public VisibleIfStringIsEmptyBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfStringIsEmptyBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // Set on every call after markup properties, so this behaviour cannot be swapped from
            // markup.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfStringIsEmpty;

            return base.ProvideValue(serviceProvider);
        }
    }
}
