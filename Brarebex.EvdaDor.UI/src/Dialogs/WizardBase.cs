using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Brarebex.EvdaDor.UI.Commands;

namespace Brarebex.EvdaDor.UI.Dialogs
{
    /// <summary>
    ///     Represents the base class for wizards and tab controls.
    /// </summary>
    public abstract class WizardBase : DialogBase
    {
        /// <summary>
        /// Pages left through Next, most recent on top; Back pops from here. An empty stack is what
        /// IsFirstPageDisplayed reports as the first page.
        /// </summary>
        private readonly Stack<string> _LastPageNames;

        /// <summary>
        /// Registration order here, not the order of WizardPages, decides the next page and which
        /// page is last.
        /// </summary>
        private readonly PageCollection _Pages = new PageCollection();

        static WizardBase()
        {
            // Wizards use their own theme style, whose template holds PART_Tabs.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WizardBase), new FrameworkPropertyMetadata(typeof(WizardBase)));
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="T:Brarebex.EvdaDor.UI.Dialogs.WizardBase" /> class.
        /// </summary>
        [Obsolete("DO NOT USE THIS CONSTRUCTOR. This constructor is only used by the VisualStudio designer.")]
        protected WizardBase()
        : this(WizardMode.TabControl)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="T:Brarebex.EvdaDor.UI.Dialogs.WizardBase" /> class.
        /// </summary>
        protected WizardBase(WizardMode mode = WizardMode.Wizard)
        {
            BackCommand = new DelegateCommand(BackCanExecute, BackExecuted);
            NextCommand = new DelegateCommand(NextExecutedAsync);
            FinishCommand = new DelegateCommand(FinishCanExecute, FinishExecutedAsync);
            Mode = mode;

            // Loaded and OnApplyTemplate both select the first visible tab. Whichever runs once
            // the template part exists does the work.
            Loaded += WizardDialogControlLoaded;

            // Assigned per instance, because a collection given as the registered default value
            // would be shared by every instance.
            WizardPages = new ObservableCollection<WizardPage>();
            _LastPageNames = new Stack<string>();
            // IsFirstPageDisplayed is computed from the stack, so a change must be raised by hand
            // wherever the stack changes.
            OnPropertyChanged(() => IsFirstPageDisplayed);
        }

        /// <summary>
        ///     Gets the back command.
        /// </summary>
        public ICommand BackCommand { get; private set; }

        /// <summary>
        ///     Gets the finish command.
        /// </summary>
        public ICommand FinishCommand { get; private set; }

        /// <summary>
        ///     Gets the next command.
        /// </summary>
        public ICommand NextCommand { get; private set; }

        /// <summary>
        ///     Gets a value indicating whether the first page is displayed.
        /// </summary>
        public bool IsFirstPageDisplayed => _LastPageNames.Count == 0;

        /// <summary>
        ///     The wizard pages.
        /// </summary>
        public static readonly DependencyProperty WizardPagesProperty =
            DependencyProperty.Register(nameof(WizardPages),
                                        typeof(ObservableCollection<WizardPage>),
                                        typeof(WizardBase));

        /// <summary>
        ///     Gets the wizard pages.
        /// </summary>
        public ObservableCollection<WizardPage> WizardPages
        {
            get { return (ObservableCollection<WizardPage>)GetValue(WizardPagesProperty); }
            set { SetValue(WizardPagesProperty, value); }
        }

        /// <summary>
        ///     The active page.
        /// </summary>
        public static readonly DependencyProperty ActivePageProperty =
            DependencyProperty.Register(nameof(ActivePage),
                                        typeof(WizardPage),
                                        typeof(WizardBase));

        /// <summary>
        ///     Gets the active page.
        /// </summary>
        public WizardPage ActivePage
        {
            get { return (WizardPage)GetValue(ActivePageProperty); }
            set { SetValue(ActivePageProperty, value); }
        }

        /// <summary>
        ///     Gets the next button icon.
        /// </summary>
        public static readonly DependencyProperty NextButtonIconProperty =
            DependencyProperty.Register(nameof(NextButtonIcon),
                                        typeof(ImageSource),
                                        typeof(WizardBase));

        /// <summary>
        ///     Gets the next button icon.
        /// </summary>
        public ImageSource NextButtonIcon
        {
            get { return (ImageSource)GetValue(NextButtonIconProperty); }
            set { SetValue(NextButtonIconProperty, value); }
        }

        /// <summary>
        ///     The tabs.
        /// </summary>
        public static readonly DependencyProperty TabsProperty =
            DependencyProperty.Register(nameof(Tabs),
                                        typeof(TabControl),
                                        typeof(WizardBase));

        /// <summary>
        ///     Gets the tabs.
        /// </summary>
        public TabControl Tabs
        {
            get { return (TabControl)GetValue(TabsProperty); }
            set { SetValue(TabsProperty, value); }
        }

        /// <summary>
        ///     Adds a page to the wizard/ tab view.
        /// </summary>
        /// <param name="pageName">The name of the page.</param>
        /// <param name="isVisiblePredicate">Specifies whether the page is visible.</param>
        /// <param name="isValidPredicate">Specifies whether the page contents are valid. May be used to perform i/o.</param>
        protected void AddPage(string pageName, Func<bool> isVisiblePredicate, Func<Task<bool>> isValidPredicate = null)
        {
            // Throws if the page is not yet in WizardPages, so pages must be added there before
            // AddPage is called.
            WizardPage page = GetPageByName(pageName);
            _Pages.Add(page, isVisiblePredicate, isValidPredicate);
            // ActivePage is reset on every call and ends up as the first visible page after the
            // last registration. It is null when no page is visible.
            ActivePage = _Pages.FirstVisiblePage();
        }

        /// <summary>
        ///     Sets the <see cref="ActivePage" /> to the first page that is visible.
        /// </summary>
        protected void ShowFirstVisiblePage()
        {
            // Call this after the inputs of the visibility predicates change, so the next page
            // name and last-page flags follow the current state.
            ActivePage = _Pages.FirstVisiblePage();
            _Pages.CalculateNextPageInfo(ActivePage);
        }

        /// <summary>
        ///     Adds a page to the wizard/ tab view.
        /// </summary>
        /// <param name="pageName">The name of the page.</param>
        /// <param name="isVisiblePredicate">Specifies whether the page is visible.</param>
        /// <param name="isValidPredicate">Specifies whether the page contents are valid.</param>
        protected void AddPage(string pageName, Func<bool> isVisiblePredicate, Func<bool> isValidPredicate)
        {
            // The predicate is not run at registration. It runs on every validation and is wrapped
            // in an already completed task.
            AddPage(pageName, isVisiblePredicate, () => Task.FromResult(isValidPredicate()));
        }

        /// <summary>
        /// As async void, an exception thrown after the await surfaces on the dispatcher, not to
        /// the caller of the command.
        /// </summary>
        private async void FinishExecutedAsync()
        {
            // The active page must have been registered through AddPage. An invalid page keeps the
            // dialog where it is.
            if (!await _Pages[ActivePage].IsValidAsync())
            {
                return;
            }

            // Checked after validation, so an invalid last page returns quietly instead of
            // throwing.
            if (ActivePage.IsLastPage == false)
            {
                throw new InvalidOperationException("If the 'ActivePage' was not marked as 'IsLastPage'. The 'FinishCommand' can't be executed.");
            }

            SaveData();
        }

        /// <summary>
        /// Returns a value indicating whether the finish command can be executed.
        /// </summary>
        /// <returns></returns>
        protected virtual bool FinishCanExecute()
        {
            // A null ActivePage, which means no visible page, disables Finish.
            return ActivePage?.IsLastPage == true;
        }

        private async void NextExecutedAsync()
        {
            if (!await _Pages[ActivePage].IsValidAsync())
            {
                return;
            }

            // Recalculated here because input on this page can change which later pages are
            // visible.
            _Pages.CalculateNextPageInfo(ActivePage);

            // When no later page is visible, NextPageName keeps an earlier value. This check stops
            // navigation to that stale name.
            if (ActivePage.IsLastPage)
            {
                throw new InvalidOperationException("The 'ActivePage' was marked as 'IsLastPage'. The 'NextCommand' can't be executed.");
            }

            // Pushed before switching, so Back returns to this page.
            _LastPageNames.Push(ActivePage.PageName);
            OnPropertyChanged(() => IsFirstPageDisplayed);

            ActivePage = GetPageByName(ActivePage.NextPageName);
        }

        /// <summary>
        ///     Returns a value indicating whether the back command can be executed.
        /// </summary>
        /// <returns></returns>
        protected abstract bool BackCanExecute();

        private void BackExecuted()
        {
            // Back on the first page does nothing.
            if (_LastPageNames.Count > 0)
            {
                // The earlier page is shown as it was. Its next page is recalculated on the
                // following Next.
                WizardPage newActivePage = GetPageByName(_LastPageNames.Pop());
                OnPropertyChanged(() => IsFirstPageDisplayed);
                ActivePage = newActivePage;
            }
        }

        private void WizardDialogControlLoaded(object sender, RoutedEventArgs e)
        {
            SetSelectedPageToFirstVisible();
        }

        private void SetSelectedPageToFirstVisible()
        {
            // A template without PART_Tabs leaves Tabs null. The part must be exactly a
            // TabControl, not a derived type.
            if (!TryGetElementByPartName("PART_Tabs", out TabControl tabControl))
            {
                return;
            }

            Tabs = tabControl;

            // Picks the first page in WizardPages order. IsVisibleInTabMode defaults to true, so
            // before any registration every page counts as visible.
            foreach (WizardPage wizardPage in WizardPages)
            {
                if (wizardPage.IsVisibleInTabMode)
                {
                    tabControl.SelectedItem = wizardPage;
                    return;
                }
            }
        }

        /// <summary>
        /// When overridden in a derived class, invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            SetSelectedPageToFirstVisible();
        }

        /// <summary>
        ///     Validates the data before the content gets saved.
        /// </summary>
        protected override async Task<bool> ValidateAsync()
        {
            // Checks pages in WizardPages order, skips hidden pages and stops at the first invalid
            // one.
            foreach (WizardPage wizardPage in WizardPages)
            {
                if (wizardPage.IsVisibleInTabMode)
                {
                    if (!await _Pages[wizardPage].IsValidAsync())
                    {
                        // Needs Tabs from the template. The index counts hidden pages too, because
                        // it is taken over all of WizardPages.
                        Tabs.SelectedIndex = GetPageIndexByName(wizardPage.PageName);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Duplicate names resolve to the first match. An unknown name throws.
        /// </summary>
        private int GetPageIndexByName(string pageName)
        {
            int pageIndex = 0;
            foreach (WizardPage page in WizardPages)
            {
                if (page.PageName == pageName)
                {
                    return pageIndex;
                }

                pageIndex++;
            }

            throw new ArgumentOutOfRangeException(nameof(pageName), string.Format(CultureInfo.InvariantCulture, "The given page name '{0}' is unknown.", pageName));
        }

        /// <summary>
        /// The first page with a matching name wins. An unknown name throws rather than returning
        /// null.
        /// </summary>
        private WizardPage GetPageByName(string pageName)
        {
            foreach (WizardPage wizardPage in WizardPages.Where(wizardPage => wizardPage.PageName == pageName))
            {
                return wizardPage;
            }

            throw new ArgumentOutOfRangeException(nameof(pageName), string.Format(CultureInfo.InvariantCulture, "The given page name '{0}' is unknown.", pageName));
        }

        /// <summary>
        ///     Trys to read the <paramref name="element" /> from the current <see cref="WizardBase" />.
        /// </summary>
        /// <typeparam name="T">The type of the element.</typeparam>
        /// <param name="elementName">The name of the element.</param>
        /// <param name="element">The element that was received.</param>
        /// <returns><c>True</c> if the <paramref name="element" /> was received; otherwise, <c>false</c>.</returns>
        private bool TryGetElementByPartName<T>(string elementName, out T element)
        {
            // Only an element of exactly type T is accepted. A subclass of T yields false.
            object part = Template.FindName(elementName, this);
            if (part != null && part.GetType() == typeof(T))
            {
                element = (T)part;
                return true;
            }

            element = default(T);
            return false;
        }

        /// <summary>
        ///     Defines a page (a tab item control) and a path which shows when the next button is pressed.
        /// </summary>
        private class PageContainer
        {
            private readonly Func<Task<bool>> _IsValidPredicate;
            private readonly Func<bool> _IsVisiblePredicate;
            public WizardPage Page { get; }

            public PageContainer(WizardPage page, Func<bool> isVisiblePredicate, Func<Task<bool>> isValidPredicate)
            {
                Page = page;
                _IsVisiblePredicate = isVisiblePredicate;
                _IsValidPredicate = isValidPredicate;
            }

            /// <summary>
            /// Runs the predicate on every read, so the result follows the current view-model
            /// state.
            /// </summary>
            public bool IsVisible => _IsVisiblePredicate();
            /// <summary>
            /// A missing validity predicate means the page is always valid.
            /// </summary>
            public Task<bool> IsValidAsync() => _IsValidPredicate == null ? Task.FromResult(true) : _IsValidPredicate.Invoke();
        }

        /// <summary>
        /// Items keep the order in which pages were registered, and that order is the page
        /// sequence.
        /// </summary>
        private class PageCollection
        {
            private List<PageContainer> Items { get; } = new List<PageContainer>();

            public void Add(WizardPage page, Func<bool> isVisiblePredicate, Func<Task<bool>> isValidPredicate)
            {
                Items.Add(new PageContainer(page, isVisiblePredicate, isValidPredicate));

                // Recomputed after each add, so the last visible page registered so far is the one
                // flagged last.
                CalculateVisibilityAndIsLastPage();
            }
            public WizardPage FirstVisiblePage()
            {
                foreach (PageContainer container in Items)
                {
                    if (container.IsVisible)
                    {
                        return container.Page;
                    }
                }

                return null;
            }

            public PageContainer this[WizardPage page]
            {
                // Matches by reference and returns null for a page that was never registered.
                get { return Items.FirstOrDefault(container => container.Page == page); }
            }

            private int GetPageIndex(WizardPage currentPage)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].Page == currentPage)
                    {
                        return i;
                    }
                }

                // Reached for a page that AddPage never registered.
                throw new InvalidOperationException("The page '" + currentPage.PageName + "', '" + currentPage.Title + "' was not found in the collection of all registered Tabzard pages.");
            }

            /// <summary>
            ///     Calculates the <see cref="WizardPage.IsLastPage" /> property for all pages, and the
            ///     <see cref="WizardPage.NextPageName" /> property for the given page.
            /// </summary>
            /// <param name="currentPage">
            ///     Points to the page, whose <see cref="WizardPage.NextPageName" /> property should be
            ///     updated.
            /// </param>
            /// <remarks>
            ///     For the last element a fictive next page is assumed. This assumption (that is set to false) is refreshed if there
            ///     really is an additional visible element.
            /// </remarks>
            public void CalculateNextPageInfo(WizardPage currentPage)
            {
                // With no pages registered, nothing is calculated and no flags change.
                if (Items.Count == 0)
                {
                    return;
                }

                // The first visible page after the current one becomes the next page. Example:
                // pages A, B, C, D with B hidden and A current give NextPageName "C".
                for (int i = GetPageIndex(currentPage) + 1; i < Items.Count; i++)
                {
                    if (i < Items.Count)
                    {
                        PageContainer nextPage = Items[i];

                        // A provisional flag only: CalculateVisibilityAndIsLastPage below rewrites
                        // the flag of every page.
                        if (nextPage.Page.IsLastPage == false)
                        {
                            nextPage.Page.IsLastPage = true;
                            for (int j = i + 1; j < Items.Count; j++)
                            {
                                if (Items[j].IsVisible)
                                {
                                    nextPage.Page.IsLastPage = false;
                                    break;
                                }
                            }
                        }

                        // Hidden pages are passed over. If no later page is visible, NextPageName
                        // keeps its old value.
                        if (nextPage.IsVisible)
                        {
                            currentPage.NextPageName = nextPage.Page.PageName;
                            break;
                        }
                    }
                }

                // Calculate whether a tab/wizard item itself is visible.
                CalculateVisibilityAndIsLastPage();
            }

            /// <summary>
            /// Walks backwards, so the first visible page met is the last visible one in
            /// registration order. Example: A, B, C with C hidden flags B. With every page hidden,
            /// no page is flagged.
            /// </summary>
            private void CalculateVisibilityAndIsLastPage()
            {
                bool foundLastPage = false;
                for (int i = Items.Count - 1; i >= 0; i--)
                {
                    var container = Items[i];
                    var isVisible = container.IsVisible;
                    // Visibility in tab mode is refreshed for every page on each pass, hidden ones
                    // included.
                    container.Page.IsVisibleInTabMode = isVisible;

                    if ((foundLastPage == false) && (isVisible))
                    {
                        container.Page.IsLastPage = true;
                        foundLastPage = true;
                    }
                    else
                    {
                        container.Page.IsLastPage = false;
                    }
                }
            }
        }
    }
}
