/*
 * Backs the password prompt for one encrypted PDF. The constructor seeds the file name, whether
 * the previous attempt failed, and the save-password choice. The dialog binds to these properties
 * and to Password and ShowPassword. ShowAddItemDialog opens a PdfDecryptionDialog on this same
 * instance.
 */
using System.Threading.Tasks;

using Brarebex.EvdaDor.UI.Dialogs;
using Brarebex.EvdaDor.UI.ViewModels;

namespace Brarebex.MailGateway.OutlookAddIn.PdfDecryption
{
	public class PdfDecryptionViewModel : MailGatewayViewModelBase
	{
		public PdfDecryptionViewModel(string filename, bool lastDecryptionAttemptFailed, bool savePassword)
		{
			Filename = filename;
			LastDecryptionAttemptFailed = lastDecryptionAttemptFailed;
			SavePassword = savePassword;
		}

		public string Filename
		{
			get { return GetValue<string>(null); }
			set { SetValue(value); }
		}

		public string Password
		{
			get { return GetValue<string>(null); }
			set { SetValue(value); }
		}

		public bool ShowPassword
		{
			get { return GetValue(false); }
			set { SetValue(value); }
		}

		public bool SavePassword
		{
			get { return GetValue(false); }
			set { SetValue(value); }
		}

		public bool LastDecryptionAttemptFailed
		{
			get { return GetValue(false); }
			set { SetValue(value); }
		}

		public override Task<bool> SaveDataAsync()
		{
			// Nothing is stored here, and the entered password remains only in the Password
			// property.
			return Task.FromResult(true);
		}

		public override bool ShowAddItemDialog()
		{
			return ShowItemDialog(this, viewModel => new PdfDecryptionDialog(viewModel));
		}
	}
}
