using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Brarebex.EvdaDor.UI.Core
{
    /// <summary>
    /// Converter that shows the member its strategy picks from the bound collection. A value that is
    /// no list gives no value, so the binding falls back.
    /// </summary>
    public class CollectionNotifier : IValueConverter
    {
        private readonly ICollectionNotificationStrategy _Strategy;

        public CollectionNotifier(ICollectionNotificationStrategy strategy)
        {
            _Strategy = strategy ?? throw new ArgumentNullException(nameof(strategy));
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IList list ? _Strategy.GetDisplayMember(list) : DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
