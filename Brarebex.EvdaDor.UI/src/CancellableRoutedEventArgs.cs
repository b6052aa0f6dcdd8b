using System.Windows;

namespace Brarebex.EvdaDor.UI
{
    /// <summary>
    /// Routed event arguments that allow an action to be cancelled via the Cancel property.
    /// </summary>
    /// <example>
    /// private void CancellableRoutedEventHandler(object sender, CancellableRoutedEventArgs e)
    /// {
    ///     if(MessageBox.Show(this, "Cancel this event?", "Cancel?", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
    ///     {
    ///         e.Cancel = true;
    ///     }
    /// }
    /// </example>
    public class CancellableRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Handlers set Cancel to true to veto the action. The code raising the event reads it once
        /// RaiseEvent returns. It defaults to false, so the action proceeds unless a handler
        /// objects.
        /// </summary>
        public CancellableRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) {}

        public CancellableRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent) {}

        public CancellableRoutedEventArgs() {}

        public bool Cancel
        {
            get;
            set;
        }
    }
}
