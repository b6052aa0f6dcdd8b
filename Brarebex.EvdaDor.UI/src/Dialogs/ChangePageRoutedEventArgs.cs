/*
 * Carries the page being left and the page being shown for a routed page-change event, with one
 * constructor to match each RoutedEventArgs base constructor.
 */
using System.Windows;

namespace Brarebex.EvdaDor.UI.Dialogs
{
    public class ChangePageRoutedEventArgs : RoutedEventArgs
    {
        public WizardPage OldPage { get; private set; }

        public WizardPage NewPage { get; private set; }

        public ChangePageRoutedEventArgs(WizardPage oldPage, WizardPage newPage)
        {
            OldPage = oldPage;
            NewPage = newPage;
        }

        /// <summary>
        /// Passing the routed event here lets the args be raised without setting RoutedEvent
        /// afterwards; the overload below also fixes the source.
        /// </summary>
        public ChangePageRoutedEventArgs(WizardPage oldPage, WizardPage newPage, RoutedEvent routedEvent) : base(routedEvent)
        {
            OldPage = oldPage;
            NewPage = newPage;
        }

        public ChangePageRoutedEventArgs(WizardPage oldPage, WizardPage newPage, RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
            OldPage = oldPage;
            NewPage = newPage;
        }
    }
}
