/*
 * Binding shorthand pairing EqualsToVisibilityConverter with Value as its parameter, set as a
 * named property in markup beside the positional path.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfEqualsBinding : BindingDecoratorBase
    {
        public object? Value { get; set; }

        public VisibleIfEqualsBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfEqualsBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider provider)
        {
            Converter = new EqualsToVisibilityConverter();
            // Value is handed over as-is; any converter given in markup is replaced.
            ConverterParameter = Value;

            return base.ProvideValue(provider);
        }
    }
}
