/*
 * Binding shorthand that feeds its source value through EvaluateConditionConverter using the
 * ReturnTrueIfOne behaviour; the path may be given positionally in markup.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class TrueIfOneBinding : BindingDecoratorBase
    {
        public TrueIfOneBinding(PropertyPath path)
        {
            Path = path;
        }

        public TrueIfOneBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Assigned on every call, overwriting any converter or parameter given in markup.
            Converter = new EvaluateConditionConverter();
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnTrueIfOne;

            return base.ProvideValue(serviceProvider);
        }
    }
}
