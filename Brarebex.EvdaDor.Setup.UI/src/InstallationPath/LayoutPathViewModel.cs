/*
 * Holds a folder path seeded from the bootstrapper's LayoutDirectory and editable through a folder
 * browser. Validation rejects an empty or whitespace path and reports an error message.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;

using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI.Commands;

namespace Brarebex.EvdaDor.Setup.UI.InstallationPath
{
	public class LayoutPathViewModel : Installer.BundleViewModel
	{
		public string Path
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public ICommand BrowseForFolderCommand { get; }

		public LayoutPathViewModel(IBootstrapper bootstrapper, ILogger logger) : base(bootstrapper, logger)
		{
			BrowseForFolderCommand = new DelegateCommand(BrowseForFolderExecuted);
		}

		/// <summary>
		/// Unlike the installation path browser, this one runs without disabling folder
		/// redirection; Path is replaced only when the user confirms with OK.
		/// </summary>
		private void BrowseForFolderExecuted()
		{
			var browserDialog = new FolderBrowserDialog
			{
				Description = Resources.InstallationPathViewModel_BrowseForFolder_SelectPathDescription,
				RootFolder = Environment.SpecialFolder.MyComputer,
				SelectedPath = Path,
				ShowNewFolderButton = true
			};

			if (browserDialog.ShowDialog() == DialogResult.OK)
			{
				Path = browserDialog.SelectedPath;
			}
		}

		public override Task<bool> SaveDataAsync() => Task.FromResult(true);

		public override bool ValidateDialog()
		{
			if (Path.IsNullOrWhiteSpace())
			{
				HandleValidationError(
					Resources.LayoutPathViewModel_ValidateDialog_MissingPath_Heading,
					Resources.LayoutPathViewModel_ValidateDialog_MissingPath_Text);

				return false;
			}

			return true;
		}

		public void LoadFromBootstrapper(IBootstrapper bootstrapper)
		{
			if (bootstrapper == null)
			{
				throw new ArgumentNullException(nameof(bootstrapper));
			}

			// Overwrites Path unconditionally; an empty or whitespace directory is caught later by
			// ValidateDialog.
			Path = bootstrapper.LayoutDirectory;
		}
	}
}
