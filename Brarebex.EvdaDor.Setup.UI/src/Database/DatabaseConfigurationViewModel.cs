/*
 * Holds editable database settings for setup: a location sub-view model, a credentials sub-view
 * model and a database name, which it converts to and from a DatabaseConfiguration. Values can
 * come from an existing configuration, from the bootstrapper, or from named command-line values.
 * ModifyCommand copies the current state into a fresh view model and shows the wizard dialog on
 * that copy. The copy is written back only when the dialog returns true, so a cancelled edit
 * leaves this instance unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Brarebex.EvdaDor.Setup.UI.Components;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI.Commands;
using Brarebex.EvdaDor.UI.Dialogs;
using Brarebex.EvdaDor.UI.ViewModels;

using EvdaDor.Common.Data;

namespace Brarebex.EvdaDor.Setup.UI.Database
{
	public class DatabaseConfigurationViewModel : MailGatewayViewModelBase
	{
		/// <summary>
		/// Kept so Clone and ModifyExecuted can build new instances with the same provider and
		/// settings.
		/// </summary>
		private readonly Func<IEnumerable<ComponentDatabase>> _ComponentDatabaseProvider;
		private readonly ISettingsService _Settings;

		/// <summary>
		/// Location can not be null
		/// </summary>
		public DatabaseLocationViewModel Location { get; }
		public DatabaseCredentialsViewModel Credentials { get; }

		public ICommand ModifyCommand { get; }

		public string DatabaseName
		{
			get;
			private set;
		}

		/// <summary>
		/// The chained constructor runs first, so Location and Credentials already exist here. With
		/// an existing configuration only the server name and runtime user are loaded. The admin
		/// user stays a credential with null name and password, and a null stored name falls back
		/// to the default.
		/// </summary>
		public DatabaseConfigurationViewModel(ExistingDatabaseConfiguration configuration, Func<IEnumerable<ComponentDatabase>> componentDatabase, ISettingsService settings, string defaultDatabaseName) : this(componentDatabase, settings)
		{
			if (configuration != null)
			{
				var databaseCredential = new DatabaseCredentials { RuntimeUser = configuration.RuntimeUser };

				Location.LoadFromModel(new DatabaseLocation(configuration.SqlServerName));
				Credentials.LoadFromModel(databaseCredential);
				DatabaseName = configuration.DatabaseName ?? defaultDatabaseName;
					
				return;
			}

			DatabaseName = defaultDatabaseName;
		}

		/// <summary>
		/// Builds a separate instance with the same provider and settings, then copies location,
		/// credentials and name into it through UpdateFrom.
		/// </summary>
		public DatabaseConfigurationViewModel Clone()
		{
			var viewModel = new DatabaseConfigurationViewModel(_ComponentDatabaseProvider, _Settings);
			viewModel.UpdateFrom(this);

			return viewModel;
		}

		private void UpdateFrom(DatabaseConfigurationViewModel other)
		{
			Location.UpdateFrom(other.Location);
			Credentials.UpdateFrom(other.Credentials);
			DatabaseName = other.DatabaseName;
		}

		public DatabaseConfigurationViewModel(Func<IEnumerable<ComponentDatabase>> componentDatabaseProvider, ISettingsService settings)
		{
			_Settings = settings;
			_ComponentDatabaseProvider = componentDatabaseProvider;

			ModifyCommand = new DelegateCommand(ModifyExecuted);

			// Location must be created before Credentials, because the credentials view model
			// takes it as a constructor argument; only Credentials is registered as a sub-view
			// model.
			Location = new DatabaseLocationViewModel(settings);
			Credentials = RegisterSubViewModel(new DatabaseCredentialsViewModel(componentDatabaseProvider, Location, settings));
		}

		private void ModifyExecuted()
		{
			// The dialog edits this copy, filled by a save/load round trip, so changes reach this
			// instance only through the LoadFromModel call below.
			var viewModel = new DatabaseConfigurationViewModel(_ComponentDatabaseProvider, _Settings);

			viewModel.LoadFromModel(SaveToModel());

			var result = ShowItemDialog(viewModel, vm => new DatabaseConfigurationDialog(vm), true);

			if (result)
			{
				LoadFromModel(viewModel.SaveToModel());
			}
		}

		/// <summary>
		/// Expects a non-null configuration, since its members are read without a check.
		/// </summary>
		public void LoadFromModel(DatabaseConfiguration configuration)
		{
			Location.LoadFromModel(configuration.Location);
			Credentials.LoadFromModel(configuration.Credentials);
			DatabaseName = configuration.DatabaseName;
		}

		public DatabaseConfiguration SaveToModel()
		{
			return new DatabaseConfiguration(Location.SaveToModel(), Credentials.SaveToModel(), DatabaseName);
		}

		/// <inheritdoc />
		public override Task<bool> SaveDataAsync() => Task.FromResult(true);

		public bool ValidateCredentials()
		{
			return Credentials.ValidateDialog();
		}

		public Task TestAdminCredentialsForMajorUpgradeAsync()
		{
			return Credentials.AdminUser.TestAdminCredentialForMajorUpgrade();
		}

		public void LoadFromBootstrapper(IBootstrapper bootstrapper)
		{
			if (bootstrapper == null)
			{
				throw new ArgumentNullException(nameof(bootstrapper));
			}

			Location.LoadFromBootstrapper(bootstrapper);
			Credentials.LoadFromBootstrapper(bootstrapper);
		}

		/// <summary>
		/// Only the Location page is checked here; any other page name returns true. The location's
		/// own validation must pass before the access check runs, so an invalid location never
		/// triggers a connection test. An empty result from CheckAccessAsync passes, because Any
		/// over no entries is false.
		/// </summary>
		public async Task<bool> ValidateAsync(WizardPage activePage)
		{
			if (activePage.PageName == "Location")
			{
				if (!Location.ValidateDialog())
				{
					return false;
				}

				var result = await Credentials.CheckAccessAsync();

				// Accepted results are success and a missing database. Any other result for any
				// entry keeps the wizard on the page.
				if (result.Any(e => e.Item2 != DatabaseConnectionTestResult.Success
					&& e.Item2 != DatabaseConnectionTestResult.SuccessButDatabaseDoesNotExist))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Every value is optional and only overwrites what is present. A user credential is loaded
		/// only when both its username and password values exist; for example,
		/// DatabaseAdminUsername without DatabaseAdminPassword leaves the admin user unchanged.
		/// </summary>
		public void LoadFromCommandLine(IBootstrapper bootstrapper, ILogger logger)
		{
			logger.Log("Reading database credentials from the command line.", nameof(LoadFromCommandLine));

			if (bootstrapper.TryGetStringValue("DatabaseServer", out var databaseServer))
			{
				Location.LoadFromModel(new DatabaseLocation(databaseServer));
			}

			if (bootstrapper.TryGetStringValue("DatabaseAdminUsername", out var username) &&
				bootstrapper.TryGetStringValue("DatabaseAdminPassword", out var password))
			{
				Credentials.AdminUser.LoadFromModel(new DatabaseUser.Credential(username, password));
			}

			if (bootstrapper.TryGetStringValue("DatabaseRuntimeUsername", out var runtimeUsername)
				&& bootstrapper.TryGetStringValue("DatabaseRuntimePassword", out var runtimePassword))
			{
				Credentials.RuntimeUser.LoadFromModel(new DatabaseUser.Credential(runtimeUsername, runtimePassword));
			}
		}
	}
}
