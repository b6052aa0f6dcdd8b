/*
 * Binding shorthand sending its source through EvaluateConditionConverter with
 * ReturnVisibleIfZero; the path is given positionally or via Path.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfZeroBinding : BindingDecoratorBase
    {
        public VisibleIfZeroBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfZeroBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // Fixed on each call, overwriting any converter parameter supplied in markup.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfZero;

            return base.ProvideValue(serviceProvider);
        }
    }
}
