/*
 * Binding shorthand whose source is evaluated by EvaluateConditionConverter under the
 * ReturnVisibleIfNegative behaviour; the path is given positionally or by name.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfNegativeBinding : BindingDecoratorBase
    {
        public VisibleIfNegativeBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfNegativeBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Both are assigned after markup properties are applied, so this pairing always wins.
            Converter = new EvaluateConditionConverter();
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfNegative;

            return base.ProvideValue(serviceProvider);
        }
    }
}
