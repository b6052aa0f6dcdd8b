/*
 * Binding shorthand evaluating its source with EvaluateConditionConverter and the
 * ReturnVisibleIfNotNegative behaviour; markup supplies only the path.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfNotNegativeBinding : BindingDecoratorBase
    {
        public VisibleIfNotNegativeBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfNotNegativeBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // Chosen here rather than in markup, so every use of this extension shares the same
            // converter setup.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfNotNegative;

            return base.ProvideValue(serviceProvider);
        }
    }
}
