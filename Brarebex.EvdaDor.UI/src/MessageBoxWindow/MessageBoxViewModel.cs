using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Media;

using Brarebex.EvdaDor.UI.Collections;
using Brarebex.EvdaDor.UI.Errors;
using Brarebex.EvdaDor.UI.ViewModels;

namespace Brarebex.EvdaDor.UI.MessageBoxWindow
{
    /// <summary>
    /// A message box: icon by type, headline, message, an OK button and an optional Cancel button. The
    /// exceptions handed in are its <see cref="MailGatewayViewModelBase.Errors"/>, which the dialog
    /// shows through the error details command.
    /// </summary>
    public sealed class MessageBoxViewModel : MailGatewayViewModelBase
    {
        public MessageBoxType Type { get; }

        public string Headline { get; }

        public string Message { get; }

        public bool ShowCancelButton { get; set; }

        /// <summary>
        /// Text of the OK button; null keeps the standard text.
        /// </summary>
        public string OkButtonText { get; set; }

        public DefaultButton DefaultButton { get; set; }

        public ImageSource Icon
        {
            get
            {
                switch (Type)
                {
                    case MessageBoxType.QuestionMark:
                        return SystemIcons.Question.ToImageSource();
                    case MessageBoxType.Warning:
                        return SystemIcons.Warning.ToImageSource();
                    case MessageBoxType.Error:
                        return SystemIcons.Error.ToImageSource();
                    default:
                        return SystemIcons.Information.ToImageSource();
                }
            }
        }

        public MessageBoxViewModel(MessageBoxType type, string headline, string message)
        {
            Type = type;
            Headline = headline;
            Message = message;
        }

        public MessageBoxViewModel(MessageBoxType type, string headline, string message, AllExceptionsCollectionViewModel exceptions)
            : this(type, headline, message)
        {
            Errors.AddRange(exceptions);
        }

        /// <summary>
        /// OK only closes the box.
        /// </summary>
        public override Task<bool> SaveDataAsync()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Shows the box modally; true when it was closed with OK.
        /// </summary>
        public bool ShowDialog()
        {
            return ShowItemDialog(this, viewModel => new MessageBoxDialog(viewModel));
        }

        public void Show()
        {
            ShowItemDialog(this, viewModel => new MessageBoxDialog(viewModel), false);
        }
    }
}
