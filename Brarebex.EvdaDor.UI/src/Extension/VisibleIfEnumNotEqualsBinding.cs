/*
 * Binding shorthand handing its source and Value to EnumToCollapsedConverter; Value is typed
 * object here, so markup may supply any object for it.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfEnumNotEqualsBinding : BindingDecoratorBase
    {
        public object? Value { get; set; }

        public VisibleIfEnumNotEqualsBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfEnumNotEqualsBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider provider)
        {
            Converter = new EnumToCollapsedConverter();
            // Passed unchanged; a Value never set reaches the converter as null.
            ConverterParameter = Value;

            return base.ProvideValue(provider);
        }
    }
}
