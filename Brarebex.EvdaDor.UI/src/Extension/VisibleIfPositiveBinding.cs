/*
 * Binding shorthand evaluating its source with EvaluateConditionConverter and
 * ReturnVisibleIfPositive; the PropertyPath constructor serves positional markup use.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfPositiveBinding : BindingDecoratorBase
    {
        public VisibleIfPositiveBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfPositiveBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // Fixed just before delegating to the base, so markup settings for converter or
            // parameter are discarded.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfPositive;

            return base.ProvideValue(serviceProvider);
        }
    }
}
