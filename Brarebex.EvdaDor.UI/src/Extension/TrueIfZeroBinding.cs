/*
 * Binding shorthand evaluating its source through EvaluateConditionConverter with
 * ReturnTrueIfZero.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class TrueIfZeroBinding : BindingDecoratorBase
    {
        /// <summary>
        /// Lets markup pass the path as the positional argument.
        /// </summary>
        public TrueIfZeroBinding(PropertyPath path)
        {
            Path = path;
        }

        public TrueIfZeroBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Set just before the base builds the value, replacing any converter or parameter
            // supplied in markup.
            Converter = new EvaluateConditionConverter();
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnTrueIfZero;

            return base.ProvideValue(serviceProvider);
        }
    }
}
