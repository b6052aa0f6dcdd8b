namespace Brarebex.EvdaDor.UI.MessageBoxWindow
{
    /// <summary>
    /// The button of a message box that Enter presses.
    /// </summary>
    public enum DefaultButton
    {
        Ok,
        Cancel
    }
}
