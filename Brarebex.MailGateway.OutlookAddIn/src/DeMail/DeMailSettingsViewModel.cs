/*
 * Holds De-Mail delivery options for an edit dialog and converts them to and from DeMailSettings.
 * Editing uses a copy: ShowEditItemDialog fills a new instance through SaveToModel, and only a
 * confirmed dialog is loaded back through LoadFromModel. IsConfirmationOfRetrieveAvailable is set
 * from the add-in configuration and stays outside that round trip.
 */
using System.Threading.Tasks;

using Brarebex.EvdaDor.UI.Dialogs;
using Brarebex.EvdaDor.UI.ViewModels;


namespace Brarebex.MailGateway.OutlookAddIn.DeMail
{
	public class DeMailSettingsViewModel : OutlookAddInViewModel
	{

		public bool IsConfirmationOfDispatchRequested
		{
			get { return GetValue(false); }
			set { SetValue(value); }
		}


		public bool IsConfirmationOfReceiptRequested
		{
			get { return GetValue(false); }
			set { SetValue(value); }
		}


		public bool IsConfirmationOfRetrieveRequested
		{
			get { return GetValue(false); }
			set { SetValue(value); }
		}


		public bool IsConfirmationOfRetrieveAvailable
		{
			get { return GetValue(false); }
			set { SetValue(value); }
		}


		public DeMailSettingsViewModel()
		{
			IsConfirmationOfRetrieveAvailable = AddinConfiguration.DeMail.IsConfirmationOfRetrieveAvailable;
		}


		public bool Private
		{
			get { return GetValue(false); }
			set { SetValue(value); }
		}


		public bool SenderAuthenticated
		{
			get { return GetValue(false); }
			set { SetValue(value); }
		}


		public override bool ShowEditItemDialog()
		{
			var newVm = new DeMailSettingsViewModel();
			newVm.LoadFromModel(SaveToModel());

			// A false result returns before anything is copied back, so cancelling the dialog
			// discards every edit made on the copy.
			if (ShowItemDialog(newVm, p => new DeMailSettingsDialog(p), true) == false)
			{
				return false;
			}

			LoadFromModel(newVm.SaveToModel());

			return true;
		}


		public DeMailSettings SaveToModel()
		{
			return new DeMailSettings
			{
				IsConfirmationOfDispatchRequested = IsConfirmationOfDispatchRequested,
				IsConfirmationOfReceiptRequested = IsConfirmationOfReceiptRequested,
				IsConfirmationOfRetrieveRequested = IsConfirmationOfRetrieveRequested,

				Private = Private,
				SenderAuthenticated = SenderAuthenticated,
			};
		}


		/// <summary>
		/// Completes at once with true and stores nothing; the values leave this object only
		/// through SaveToModel.
		/// </summary>
		public override Task<bool> SaveDataAsync()
		{
			return Task.FromResult(true);
		}


		/// <summary>
		/// settings must not be null; IsConfirmationOfRetrieveAvailable is not copied and keeps the
		/// value the constructor read from configuration.
		/// </summary>
		public void LoadFromModel( DeMailSettings settings)
		{
			IsConfirmationOfDispatchRequested = settings.IsConfirmationOfDispatchRequested;
			IsConfirmationOfReceiptRequested = settings.IsConfirmationOfReceiptRequested;
			IsConfirmationOfRetrieveRequested = settings.IsConfirmationOfRetrieveRequested;

			Private = settings.Private;
			SenderAuthenticated = settings.SenderAuthenticated;

		}
	}
}
