namespace Brarebex.EvdaDor.UI.Dialogs
{
    /// <summary>
    /// How a <see cref="WizardBase"/> shows its pages: TabControl shows every visible page as a tab
    /// with one Save button; the others show one page at a time with Back, Next and Finish, except
    /// WithoutNavigation, whose pages are switched by the view model.
    /// </summary>
    public enum WizardMode
    {
        Wizard,
        TabControl,
        SingleSelect,
        Database,
        WithoutNavigation
    }
}
