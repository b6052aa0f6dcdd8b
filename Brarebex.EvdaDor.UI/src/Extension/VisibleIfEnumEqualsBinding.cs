/*
 * Binding shorthand that hands its source and the Enum-typed Value to EnumToVisibilityConverter.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using Brarebex.EvdaDor.UI.Converter;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    public class VisibleIfEnumEqualsBinding : BindingDecoratorBase
    {
        /// <summary>
        /// Typed Enum, unlike the object-typed Value of VisibleIfEnumNotEqualsBinding.
        /// </summary>
        public Enum? Value { get; set; }

        public VisibleIfEnumEqualsBinding(PropertyPath path)
        {
            Path = path;
        }

        public VisibleIfEnumEqualsBinding() : base()
        {
        }

        public override object ProvideValue(IServiceProvider provider)
        {
            Converter = new EnumToVisibilityConverter();
            // Value is passed as-is, so a null Value yields a null converter parameter.
            ConverterParameter = Value;

            return base.ProvideValue(provider);
        }
    }
}
