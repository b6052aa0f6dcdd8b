/*
 * The kind of a message box, which picks its system icon.
 */
namespace Brarebex.EvdaDor.UI.MessageBoxWindow
{
    public enum MessageBoxType
    {
        Information,
        QuestionMark,
        Warning,
        Error
    }
}
