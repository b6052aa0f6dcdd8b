/*
 * Binding shorthand that hands its source and the object-typed Value to
 * NotEqualsToVisibilityConverter.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfNotEqualsBinding : BindingDecoratorBase
    {
        public object? Value { get; set; }

        public VisibleIfNotEqualsBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfNotEqualsBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider provider)
        {
            Converter = new NotEqualsToVisibilityConverter();
            // Value goes through untouched, so leaving it unset passes null as the parameter; any
            // converter set in markup is replaced.
            ConverterParameter = Value;

            return base.ProvideValue(provider);
        }
    }
}
