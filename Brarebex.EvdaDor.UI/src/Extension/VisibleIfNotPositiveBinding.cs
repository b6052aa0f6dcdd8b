/*
 * Binding shorthand passing its source to EvaluateConditionConverter under
 * ReturnVisibleIfNotPositive, so views avoid spelling out converter and parameter.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfNotPositiveBinding : BindingDecoratorBase
    {
        public VisibleIfNotPositiveBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfNotPositiveBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // Set after markup has assigned properties, so markup cannot change this behaviour.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfNotPositive;

            return base.ProvideValue(serviceProvider);
        }
    }
}
