/*
 * Binding shorthand that sends its source through EvaluateConditionConverter using
 * ReturnVisibleIfOne, mirroring TrueIfOneBinding with a different behaviour value.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfOneBinding : BindingDecoratorBase
    {
        public VisibleIfOneBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfOneBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // Overwrites any converter or parameter from markup before the base provides the
            // value.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfOne;

            return base.ProvideValue(serviceProvider);
        }
    }
}
