/*
 * Wraps a binding so that EvaluateConditionConverter evaluates the source with
 * ReturnTrueIfPositive; the PropertyPath constructor serves positional markup use, the empty one
 * named Path assignment.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    /// <summary>
    /// Binding shorthand that yields true if its source is a positive number.
    /// </summary>
    public class TrueIfPositiveBinding : BindingDecoratorBase
    {
        public TrueIfPositiveBinding(PropertyPath path)
        {
            Path = path;
        }

        public TrueIfPositiveBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // A new converter per call; both values replace whatever markup set for them.
            Converter = new EvaluateConditionConverter();
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnTrueIfPositive;

            return base.ProvideValue(serviceProvider);
        }
    }
}
