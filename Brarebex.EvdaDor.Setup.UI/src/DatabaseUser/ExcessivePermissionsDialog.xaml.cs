/*
 * Code-behind for the excessive-permissions dialog; it passes its view model to the base class,
 * then loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Brarebex.EvdaDor.Setup.UI.DatabaseUser
{
    /// <summary>
    /// Interaction logic for ExcessivePermissionsDialog.xaml
    /// </summary>
    public partial class ExcessivePermissionsDialog
    {
        public ExcessivePermissionsDialog(ExcessivePermissionsViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
