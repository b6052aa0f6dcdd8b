/*
 * Binding shorthand pairing EvaluateConditionConverter with ReturnVisibleIfStringIsNullOrEmpty,
 * the counterpart of VisibleIfStringIsNotNullOrEmptyBinding.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfStringIsNullOrEmptyBinding : BindingDecoratorBase
    {
        public VisibleIfStringIsNullOrEmptyBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfStringIsNullOrEmptyBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Assigned just before the base call; any converter or parameter set in markup is
            // overwritten, and each call creates a new converter instance.
            Converter = new EvaluateConditionConverter();
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfStringIsNullOrEmpty;

            return base.ProvideValue(serviceProvider);
        }
    }
}
