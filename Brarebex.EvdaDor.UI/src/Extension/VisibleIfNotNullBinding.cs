/*
 * Binding shorthand that routes its source through EvaluateConditionConverter with
 * ReturnVisibleIfNotNull, the counterpart of VisibleIfNullBinding.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfNotNullBinding : BindingDecoratorBase
    {
        public VisibleIfNotNullBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfNotNullBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // Overrides any converter parameter from markup, as the converter is replaced at the
            // same moment.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfNotNull;

            return base.ProvideValue(serviceProvider);
        }
    }
}
