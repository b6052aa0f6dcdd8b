/*
 * Binding shorthand pairing EvaluateConditionConverter with the ReturnTrueIfStringIsNullOrEmpty
 * behaviour; the source path arrives positionally or via Path.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class TrueIfStringIsNullOrEmptyBinding : BindingDecoratorBase
    {
        public TrueIfStringIsNullOrEmptyBinding(PropertyPath path)
        {
            Path = path;
        }

        public TrueIfStringIsNullOrEmptyBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Converter and parameter are fixed here, after markup assignments, so markup values
            // for them never take effect.
            Converter = new EvaluateConditionConverter();
            ConverterParameter = EvaluateConditionConverterBehaviour.ReturnTrueIfStringIsNullOrEmpty;

            return base.ProvideValue(serviceProvider);
        }
    }
}
