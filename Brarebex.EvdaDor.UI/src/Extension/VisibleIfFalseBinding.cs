/*
 * Binding shorthand that routes its source through EvaluateConditionConverter using the
 * ReturnVisibleIfFalse behaviour.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfFalseBinding : BindingDecoratorBase
    {
        public VisibleIfFalseBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfFalseBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Assigned on each call, after markup setters have run, so neither converter nor
            // parameter can be customised from markup.
            Converter = new EvaluateConditionConverter();
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfFalse;

            return base.ProvideValue(serviceProvider);
        }
    }
}
