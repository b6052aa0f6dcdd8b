using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Brarebex.EvdaDor.UI.Converter
{
    /// <summary>
    /// Visible when the bound value equals the converter parameter, otherwise collapsed. A parameter
    /// written as text in XAML matches a value whose text is the same.
    /// </summary>
    public class EqualsToVisibilityConverter : IValueConverter
    {
        internal static bool AreEqual(object value, object parameter)
        {
            return Equals(value, parameter) || (value != null && parameter is string text && value.ToString() == text);
        }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return AreEqual(value, parameter) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Visible when the bound value differs from the converter parameter.
    /// </summary>
    public class NotEqualsToVisibilityConverter : EqualsToVisibilityConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return AreEqual(value, parameter) ? Visibility.Collapsed : Visibility.Visible;
        }
    }

    /// <summary>
    /// Visible when the bound enum value equals the enum given as converter parameter.
    /// </summary>
    public class EnumToVisibilityConverter : EqualsToVisibilityConverter
    {
    }

    /// <summary>
    /// Collapsed when the bound enum value equals the enum given as converter parameter, otherwise visible.
    /// </summary>
    public class EnumToCollapsedConverter : NotEqualsToVisibilityConverter
    {
    }
}
