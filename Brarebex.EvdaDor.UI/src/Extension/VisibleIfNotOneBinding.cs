/*
 * Binding shorthand pairing EvaluateConditionConverter with ReturnVisibleIfNotOne; the path comes
 * from the constructor argument or the Path property.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfNotOneBinding : BindingDecoratorBase
    {
        public VisibleIfNotOneBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfNotOneBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // Replaces any converter settings supplied in markup just before the base creates the
            // value.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfNotOne;

            return base.ProvideValue(serviceProvider);
        }
    }
}
