/*
 * Lets the user choose between a default installation folder under Program Files and a custom
 * folder, starting from the existing installation's path. LoadPath and SavePath map between a
 * single path string and the UseDefaultPath/CustomPath pair. ModifyCommand edits a copy in a
 * dialog and loads the copy's path back only when the dialog returns true.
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
	public class InstallationPathViewModel : Installer.BundleViewModel
	{
		private readonly ISettingsService _Settings;

		public bool UseDefaultPath
		{
			get => GetValue<bool>();
			set => SetValue(value);
		}

		public string CustomPath
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string DefaultPath
		{
			get => GetValue<string>();
			private set => SetValue(value);
		}

		public ICommand BrowseForFolderCommand { get; }

		public ICommand ModifyCommand { get; }

		public InstallationPathViewModel(ISettingsService settings) : base(settings.Bootstrapper,  settings.Logger)
		{
			_Settings = settings;

			BrowseForFolderCommand = new DelegateCommand(BrowseForFolderExecuted);
			ModifyCommand = new DelegateCommand(ModifyExecuted);

			// DefaultPath must be set before LoadPath runs, because LoadPath compares against it.
			DefaultPath = System.IO.Path.Combine(_Settings.WindowsOS.ProgramFilesFolder, _Settings.DefaultValues.InstallationFolderName);

			LoadPath(settings.ExistingInstallation.InstallationPath);
		}

		private void ModifyExecuted()
		{
			var viewModel = new InstallationPathViewModel(_Settings);
			viewModel.LoadPath(SavePath());

			var result = ShowItemDialog(viewModel, vm => new InstallationPathDialog(vm), true);

			if (result)
			{
				LoadPath(viewModel.SavePath());
			}
		}

		private void BrowseForFolderExecuted()
		{
			// Redirection is disabled while browsing, so a 32-bit process on 64-bit Windows sees
			// the real system folders; the scope restores it even if the dialog throws.
			using (new DisableFolderRedirectionScope())
			{
				var browserDialog = new FolderBrowserDialog
				{
					Description = Resources.InstallationPathViewModel_BrowseForFolder_SelectPathDescription,
					RootFolder = Environment.SpecialFolder.MyComputer,
					SelectedPath = CustomPath,
					ShowNewFolderButton = true
				};

				if (browserDialog.ShowDialog() == DialogResult.OK)
				{
					CustomPath = browserDialog.SelectedPath;
				}
			}
		}

		public override Task<bool> SaveDataAsync() => Task.FromResult(true);

		/// <summary>
		/// An empty or whitespace path means the default. Example: with DefaultPath C:\Program
		/// Files\X, loading c:\program files\x sets UseDefaultPath to true, because the comparison
		/// ignores case.
		/// </summary>
		private void LoadPath(string currentPath)
		{
			if (currentPath.IsNullOrWhiteSpace())
			{
				CustomPath = DefaultPath;
				UseDefaultPath = true;
				return;
			}

			CustomPath = currentPath;
			UseDefaultPath = string.Equals(DefaultPath, currentPath, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// A custom path equal to the default, ignoring case, is returned as DefaultPath, so its
		/// casing is normalized.
		/// </summary>
		public string SavePath()
		{
			if (UseDefaultPath || string.Equals(DefaultPath, CustomPath, StringComparison.OrdinalIgnoreCase))
			{
				return DefaultPath;
			}

			return CustomPath;
		}

		public override bool ValidateDialog()
		{
			if (!UseDefaultPath && CustomPath.IsNullOrWhiteSpace())
			{
				HandleValidationError(
					Resources.InstallationPathViewModel_ValidationError_Header,
					Resources.InstallationPathViewModel_ValidationError_NoPath);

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

			// An InstallPath value always switches to custom mode, even if it equals DefaultPath;
			// SavePath still returns DefaultPath in that case.
			if (bootstrapper.TryGetStringValue("InstallPath", out var value))
			{
				CustomPath = value;
				UseDefaultPath = false;
			}
		}
	}
}
