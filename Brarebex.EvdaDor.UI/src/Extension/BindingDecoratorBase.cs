/*
 * Every property reads and writes one private Binding, and ProvideValue returns what that Binding
 * provides, so the extension behaves like a binding built from the same attributes.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    /// <summary>
    /// Markup extension that wraps a <see cref="Binding"/>, so a derived class can fix its converter and
    /// still be written like a binding in XAML.
    /// </summary>
    [MarkupExtensionReturnType(typeof(object))]
    public abstract class BindingDecoratorBase : MarkupExtension
    {
        /// <summary>
        /// One Binding per extension instance; XAML sets the attributes on it before it calls
        /// ProvideValue.
        /// </summary>
        private readonly Binding _Binding = new Binding();

        [ConstructorArgument("path")]
        public PropertyPath Path
        {
            get => _Binding.Path;
            set => _Binding.Path = value;
        }

        public IValueConverter? Converter
        {
            get => _Binding.Converter;
            set => _Binding.Converter = value;
        }

        public object? ConverterParameter
        {
            get => _Binding.ConverterParameter;
            set => _Binding.ConverterParameter = value;
        }

        public string ElementName
        {
            get => _Binding.ElementName;
            set => _Binding.ElementName = value;
        }

        public RelativeSource RelativeSource
        {
            get => _Binding.RelativeSource;
            set => _Binding.RelativeSource = value;
        }

        /// <summary>
        /// Hands on the caller's service provider, so the Binding finds the target object and
        /// property itself.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _Binding.ProvideValue(serviceProvider);
        }
    }
}
