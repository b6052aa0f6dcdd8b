/*
 * Binding shorthand sending its source through EvaluateConditionConverter with
 * ReturnVisibleIfGreaterThanOne, so markup needs only the path, given positionally or through
 * Path.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfGreaterThanOneBinding : BindingDecoratorBase
    {
        public VisibleIfGreaterThanOneBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfGreaterThanOneBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Fresh converter for each provided value; the fixed behaviour replaces any
            // ConverterParameter set in markup.
            Converter = new EvaluateConditionConverter();
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfGreaterThanOne;

            return base.ProvideValue(serviceProvider);
        }
    }
}
