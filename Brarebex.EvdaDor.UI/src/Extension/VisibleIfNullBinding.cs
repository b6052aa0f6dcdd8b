/*
 * Binding shorthand for EvaluateConditionConverter with ReturnVisibleIfNull; markup gives the path
 * positionally or as the Path property.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfNullBinding : BindingDecoratorBase
    {
        public VisibleIfNullBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfNullBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // Assigned after markup setters, so this parameter replaces any set in markup.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfNull;

            return base.ProvideValue(serviceProvider);
        }
    }
}
