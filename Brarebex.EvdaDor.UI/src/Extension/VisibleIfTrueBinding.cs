/*
 * Binding shorthand that evaluates its source through EvaluateConditionConverter using
 * ReturnVisibleIfTrue, the counterpart of VisibleIfFalseBinding.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfTrueBinding : BindingDecoratorBase
    {
        /// <summary>
        /// Serves the positional path argument in markup.
        /// </summary>
        public VisibleIfTrueBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfTrueBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // Set here, after markup assignments, so markup cannot pick another converter
            // behaviour.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfTrue;

            return base.ProvideValue(serviceProvider);
        }
    }
}
