/*
 * Edits and validates a database login for setup. A copy of the view model is edited in a dialog
 * and its data copied back. The username is checked against the SQL server with the admin
 * credential. The existence flag set during that check decides which password rule applies and
 * whether saving verifies credentials, so username validation should run first. Existing logins
 * with excess permissions are shown in a dialog and rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brarebex.EvdaDor.Setup.UI.Components;
using Brarebex.EvdaDor.Setup.UI.Database;
using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.UI.ViewModels;
using EvdaDor.Common.Data;

namespace Brarebex.EvdaDor.Setup.UI.DatabaseUser
{
	public class DatabaseUserViewModel : DatabaseUserBaseViewModel
	{
		private readonly ICredential _AdminCredential;

		public bool IsUserAlreadyExisting
		{
			get => GetValue(false);
			set => SetValue(value);
		}

		public bool IsSyntaxValid
		{
			get => GetValue(false);
			private set => SetValue(value);
		}

		public DatabaseUserViewModel(Func<IEnumerable<Components.ComponentDatabase>> componentDatabaseProvider, ICredential adminCredential, IDatabaseLocation location, Settings.ISettingsService settings) : base(componentDatabaseProvider, location, settings)
		{
			_AdminCredential = adminCredential;
		}

		protected override void ModifyUserExecuted()
		{
			// Editing a separate instance means cancelling the dialog leaves this one unchanged;
			// data are copied back only when the dialog reports changes.
			var nextDialogModel = new DatabaseUserViewModel(ComponentDatabaseProvider, _AdminCredential, Location, Settings);
			nextDialogModel.LoadFromModel(SaveToModel());

			bool changesMade = ShowItemDialog(nextDialogModel, viewModel => new DatabaseUserDialog(viewModel));

			if (!changesMade)
			{
				return;
			}

			LoadFromModel(nextDialogModel.SaveToModel());
			// Syntax validity is recomputed after copying back: the name must be non-blank and the
			// password must pass the mandatory-password check called with false.
			IsSyntaxValid = Username.IsNotNullOrWhiteSpace() && ConfirmPassword.ValidatePasswordIsSetIfMandatory(false);
		}

		public Task<bool> ValidateUsernameAsync(bool displayErrorMessage)
		{
			if (!ValidateUsernameCore(displayErrorMessage))
			{
				return Task.FromResult(false);
			}

			// Without a server name the database check is skipped, and the syntax check alone
			// decides.
			if (Location.SqlServer.IsNotNullOrWhiteSpace())
			{
				return ValidateUsernameInDatabaseAsync();
			}

			return Task.FromResult(true);
		}

		private async Task<bool> ValidateUsernameInDatabaseAsync()
		{
			bool result = true;
			await ExecuteOperationAsync(async () =>
			{
				try
				{
					// With no component databases nothing is queried and the result stays true.
					if (ComponentDatabaseProvider().Any())
					{
						if (await Settings.Database.DoesSqlUserExistsAsync(Username, Location.SqlServer, _AdminCredential))
						{
							IsUserAlreadyExisting = true;
							// Permissions are checked against the names of all component
							// databases; any excess makes the result false even though the login
							// exists.
							var excessivePermissions = await Settings.Database.GetExcessivePermissionsForSqlUserAsync(Username, Location.SqlServer, ComponentDatabaseProvider().Select(e => e.GetDatabaseName(Settings)), _AdminCredential);
							if (excessivePermissions.Any())
							{
								result = false;
								ExcessivePermissionsViewModel vm = new ExcessivePermissionsViewModel(Username, excessivePermissions);
								ShowItemDialog(vm, (dialogViewModel) => new ExcessivePermissionsDialog(dialogViewModel));
							}
							// Everything is as it should be - no change needed if the user is already existing.

						}
						else
						{
							IsUserAlreadyExisting = false;
						}
					}
				}
				catch (Exception ex)
				{
					// Any exception during the check is reported and counts as failure.
					HandleValidationError("Database access failed", $"Failed to validate the specified username. Error: {ex.Message}");
					result = false;
				}
			});

			return result;
		}

		public bool ValidatePassword()
		{
			// An existing login only needs a password if one is mandatory; a new login goes
			// through full password validation.
			if (IsUserAlreadyExisting)
			{
				if (!ConfirmPassword.ValidatePasswordIsSetIfMandatory(true))
				{
					return false;
				}
			}
			else
			{
				if (!ConfirmPassword.ValidatePassword(true))
				{
					return false;
				}
			}

			return true;
		}

		public override async Task<bool> SaveDataAsync()
		{
			// Only an existing login's credentials are verified against the server; new logins
			// pass without a check.
			if (IsUserAlreadyExisting)
			{
				bool isValid = false;
				await ExecuteOperationAsync(async () =>
				{
					isValid = await Settings.Database.IsCredentialValidAsync(Location.SqlServer, SaveToModel());
				});

				if (!isValid)
				{
					HandleValidationError(Resources.DatabaseUserViewModel_SaveDataAsync_IncorrectPassword_Headline,
						Resources.DatabaseUserViewModel_SaveDataAsync_IncorrectPassword_Text);
					return false;
				}
			}

			return true;
		}

		public async Task<bool> ValidatePasswordWithDatabaseCheckAsync()
		{
			if (ValidatePassword())
			{
				// Unlike SaveDataAsync, this queries whether the login exists itself instead of
				// relying on the flag.
				if (Location.SqlServer.IsNotNullOrWhiteSpace() && await Settings.Database.DoesSqlUserExistsAsync(Username, Location.SqlServer, _AdminCredential))
				{
					if (!await Settings.Database.IsCredentialValidAsync(Location.SqlServer, SaveToModel()))
					{
						HandleValidationError(Resources.DatabaseUserViewModel_SaveDataAsync_IncorrectPassword_Headline,
							Resources.DatabaseUserViewModel_SaveDataAsync_IncorrectPassword_Text);

						return false;
					}
				}
				return true;
			}
			return false;
		}

		public void UpdateFrom(DatabaseUserViewModel other)
		{
			base.UpdateFrom(other);
			IsSyntaxValid = other.IsSyntaxValid;
			IsUserAlreadyExisting = other.IsUserAlreadyExisting;
		}
	}
}
