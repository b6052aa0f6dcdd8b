/*
 * Binding shorthand using EvaluateConditionConverter with ReturnVisibleIfNotGreaterThanOne, the
 * counterpart of the behaviour value used by VisibleIfGreaterThanOneBinding.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfNotGreaterThanOneBinding : BindingDecoratorBase
    {
        public VisibleIfNotGreaterThanOneBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfNotGreaterThanOneBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            Converter = new EvaluateConditionConverter();
            // Fixed on every call; a ConverterParameter written in markup is overwritten here
            // before the base produces the value.
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnVisibleIfNotGreaterThanOne;

            return base.ProvideValue(serviceProvider);
        }
    }
}
