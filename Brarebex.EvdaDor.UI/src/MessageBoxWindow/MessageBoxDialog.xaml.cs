using Brarebex.EvdaDor.UI.Dialogs;

namespace Brarebex.EvdaDor.UI.MessageBoxWindow
{
    /// <summary>
    /// The window of a <see cref="MessageBoxViewModel"/>.
    /// </summary>
    public sealed partial class MessageBoxDialog : DialogControl<MessageBoxViewModel>
    {
        public MessageBoxDialog(MessageBoxViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The exceptions a box shows are no reason to keep OK disabled.
        /// </summary>
        protected override bool SaveCanExecute()
        {
            return true;
        }
    }
}
