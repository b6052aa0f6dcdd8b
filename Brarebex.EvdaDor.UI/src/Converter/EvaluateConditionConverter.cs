/*
 * Turns a bound value into a bool or a Visibility, according to the enum member passed as the
 * binding's converter parameter. Convert casts the parameter and lets Evaluate decide the
 * condition. It then picks the output type by the member's position in the enum. Evaluate handles
 * the bool, null and string conditions in its first switch and converts the value for the numeric
 * ones in its second.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using static Brarebex.EvdaDor.UI.Converter.EvaluateConditionConverterBehaviour;

namespace Brarebex.EvdaDor.UI.Converter
{
    /// <summary>
    /// Checks the bound value against the <see cref="EvaluateConditionConverterBehaviour"/> given as
    /// converter parameter. Numbers of any type are compared as decimals; a value that is no number
    /// counts as zero.
    /// </summary>
    public class EvaluateConditionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing parameter, or one that is not this enum, makes this cast throw, so every
            // binding must supply a member.
            var behaviour = (EvaluateConditionConverterBehaviour)parameter;
            bool result = Evaluate(value, behaviour);

            // Relies on enum order: the five ReturnTrueIf members come first, so a new
            // bool-returning member added after ReturnTrueIfPositive would yield a Visibility
            // instead.
            if (behaviour <= ReturnTrueIfPositive)
            {
                return result;
            }

            // Collapsed rather than Hidden, so a false result also frees the element's layout
            // space.
            return result ? Visibility.Visible : Visibility.Collapsed;
        }

        private static bool Evaluate(object value, EvaluateConditionConverterBehaviour behaviour)
        {
            switch (behaviour)
            {
                case ReturnVisibleIfTrue:
                    // Only a boxed true matches; null, the string "True" and any other type give
                    // false here and in the next case.
                    return value is true;
                case ReturnVisibleIfFalse:
                    return value is false;
                case ReturnVisibleIfNull:
                    return value == null;
                case ReturnVisibleIfNotNull:
                    return value != null;
                case ReturnVisibleIfStringIsEmpty:
                    // Unlike the NullOrEmpty cases below, null gives false here.
                    return value is string text && text.Length == 0;
                case ReturnTrueIfStringIsNullOrEmpty:
                case ReturnVisibleIfStringIsNullOrEmpty:
                    // The as-cast turns any non-string into null, so a number such as 5 also
                    // counts as null-or-empty.
                    return string.IsNullOrEmpty(value as string);
                case ReturnTrueIfStringIsNotNullOrEmpty:
                case ReturnVisibleIfStringIsNotNullOrEmpty:
                    return !string.IsNullOrEmpty(value as string);
            }

            // Strings are left out although they are IConvertible, so "1" counts as zero; a bool
            // converts, with true giving 1.
            decimal number = value is IConvertible convertible && !(value is string) ? convertible.ToDecimal(CultureInfo.InvariantCulture) : 0m;
            switch (behaviour)
            {
                case ReturnTrueIfOne:
                case ReturnVisibleIfOne:
                    return number == 1;
                case ReturnVisibleIfNotOne:
                    return number != 1;
                case ReturnTrueIfZero:
                case ReturnVisibleIfZero:
                    return number == 0;
                case ReturnVisibleIfNotZero:
                    return number != 0;
                case ReturnVisibleIfGreaterThanOne:
                    return number > 1;
                case ReturnVisibleIfNotGreaterThanOne:
                    return number <= 1;
                case ReturnTrueIfPositive:
                case ReturnVisibleIfPositive:
                    return number > 0;
                case ReturnVisibleIfNotPositive:
                    return number <= 0;
                case ReturnVisibleIfNegative:
                    return number < 0;
                case ReturnVisibleIfNotNegative:
                    return number >= 0;
                // Every enum member is handled by one of the two switches, so only an undefined
                // value, such as one cast from an int, gets here.
                default:
                    throw new ArgumentOutOfRangeException(nameof(behaviour), behaviour, null);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throwing here means the converter only suits one-way bindings.
            throw new NotSupportedException();
        }
    }
}
