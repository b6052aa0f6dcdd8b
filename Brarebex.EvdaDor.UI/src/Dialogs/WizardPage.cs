using System.Windows;
using System.Windows.Controls;

namespace Brarebex.EvdaDor.UI.Dialogs
{
    /// <summary>
    /// Represents a tab or a wizard page.
    /// </summary>
    /// <remarks>Shadows <see cref="Control.IsTabStopProperty" /> to hide it from design view by default.</remarks>
    public sealed class WizardPage : ContentControl
    {
        /// <summary>
        ///     The is last page.
        /// </summary>
        public static readonly DependencyProperty IsLastPageProperty =
            DependencyProperty.Register(nameof(IsLastPage),
                                        typeof(bool),
                                        typeof(WizardPage));

        /// <summary>
        ///     Gets a value indicating whether the wizard page is the last page.
        /// </summary>
        public bool IsLastPage
        {
            // WizardBase rewrites this flag for every registered page on each add and each Next,
            // so a value set from elsewhere does not last.
            get { return (bool)GetValue(IsLastPageProperty); }
            set { SetValue(IsLastPageProperty, value); }
        }

        /// <summary>
        ///     The title.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title),
                                        typeof(string),
                                        typeof(WizardPage));

        /// <summary>
        ///     Gets the title.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        ///     The is visible in tab mode.
        /// </summary>
        public static readonly DependencyProperty IsVisibleInTabModeProperty =
            DependencyProperty.Register(nameof(IsVisibleInTabMode),
                                        typeof(bool),
                                        typeof(WizardPage), new PropertyMetadata(true));

        /// <summary>
        ///     Gets a value indicating whether this page is visible in 'tab control' mode.
        /// </summary>
        public bool IsVisibleInTabMode
        {
            // Defaults to true, so a page counts as visible until WizardBase first evaluates its
            // visibility predicate.
            get { return (bool)GetValue(IsVisibleInTabModeProperty); }
            set { SetValue(IsVisibleInTabModeProperty, value); }
        }

        /// <summary>
        ///     The page name.
        /// </summary>
        public static readonly DependencyProperty PageNameProperty =
            DependencyProperty.Register(nameof(PageName),
                                        typeof(string),
                                        typeof(WizardPage));

        /// <summary>
        ///     Gets the name of the page.
        /// </summary>
        public string PageName
        {
            // The key for all navigation lookups. Names should be unique, because the first match
            // wins and an unknown name throws.
            get { return (string)GetValue(PageNameProperty); }
            set { SetValue(PageNameProperty, value); }
        }

        /// <summary>
        ///     The next page name.
        /// </summary>
        public static readonly DependencyProperty NextPageNameProperty =
            DependencyProperty.Register(nameof(NextPageName),
                                        typeof(string),
                                        typeof(WizardPage));

        /// <summary>
        ///     Gets the name of the next page.
        /// </summary>
        public string NextPageName
        {
            // Written by WizardBase when moving on. It can hold an earlier value while no later
            // visible page exists.
            get { return (string)GetValue(NextPageNameProperty); }
            set { SetValue(NextPageNameProperty, value); }
        }

        static WizardPage()
        {
            // Changes the default only for WizardPage, so keyboard Tab skips the page element
            // itself while controls inside it keep their own setting.
            IsTabStopProperty.OverrideMetadata(typeof(WizardPage),
                    new FrameworkPropertyMetadata
                    {
                        DefaultValue = false
                    });
        }
    }
}
