/*
 * Dialog view for editing the installation path, bound to an InstallationPathViewModel passed to
 * its base.
 */
using System.Windows.Controls;

namespace Brarebex.EvdaDor.Setup.UI.InstallationPath
{
	/// <summary>
	/// Interaction logic for InstallationPathDialog.xaml
	/// </summary>
	public partial class InstallationPathDialog
	{
		public InstallationPathDialog(InstallationPathViewModel viewModel) : base(viewModel)
		{
			InitializeComponent();
		}
	}
}
