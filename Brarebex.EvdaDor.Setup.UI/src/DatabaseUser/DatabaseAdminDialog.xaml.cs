using Brarebex.EvdaDor.UI.Dialogs;

namespace Brarebex.EvdaDor.Setup.UI.DatabaseUser
{
    /// <summary>
    /// Interaction logic for DatabaseAdminDialog.xaml
    /// </summary>
    public partial class DatabaseAdminDialog : DialogControl<DatabaseAdminViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseAdminDialog"/> class.
        /// </summary>
        public DatabaseAdminDialog(DatabaseAdminViewModel viewModel)
            : base(viewModel)
        {
            // Required to load the XAML-defined content; the view model is already handed to the
            // base class.
            InitializeComponent();
        }
    }
}
