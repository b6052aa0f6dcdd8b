/*
 * Binding shorthand that evaluates its source through EvaluateConditionConverter with the
 * ReturnVisibleIfNotZero behaviour.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfNotZeroBinding : BindingDecoratorBase
    {
        public VisibleIfNotZeroBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfNotZeroBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // The behaviour value is fixed here on each call, overwriting any ConverterParameter
            // set in markup; the converter itself is created anew each time.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfNotZero;

            return base.ProvideValue(serviceProvider);
        }
    }
}
