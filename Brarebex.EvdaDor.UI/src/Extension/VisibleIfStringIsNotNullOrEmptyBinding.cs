/*
 * Binding shorthand that routes its source through EvaluateConditionConverter with
 * ReturnVisibleIfStringIsNotNullOrEmpty; the path may be positional or named.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfStringIsNotNullOrEmptyBinding : BindingDecoratorBase
    {
        public VisibleIfStringIsNotNullOrEmptyBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfStringIsNotNullOrEmptyBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // Applied after markup setters have run, replacing any converter or converter
            // parameter written there.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfStringIsNotNullOrEmpty;

            return base.ProvideValue(serviceProvider);
        }
    }
}
