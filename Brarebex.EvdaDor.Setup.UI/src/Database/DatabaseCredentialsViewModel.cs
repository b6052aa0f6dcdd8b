using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Brarebex.EvdaDor.Setup.UI.Components;
using Brarebex.EvdaDor.Setup.UI.DatabaseUser;
using Brarebex.EvdaDor.Setup.UI.Installer;
using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI.Commands;
using EvdaDor.Common.Data;

namespace Brarebex.EvdaDor.Setup.UI.Database
{
    /// <summary>
    /// Describes a user interface used to configure database credentials.
    /// </summary>
    public class DatabaseCredentialsViewModel : BundleViewModel
    {
        private readonly IDatabaseLocation _Location;

        /// <summary>
        /// Gets or sets a value indicating whether SQL authentication is available for the selected SQL server.
        /// </summary>
        public bool IsSqlAuthenticationAvailable
        {
            get { return GetValue(false); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the selected SQL server is remote.
        /// </summary>
        public bool IsServerRemote
        {
            get { return GetValue(false); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the selected configuration is valid.
        /// </summary>
        public bool IsConfigurationValid
        {
            get { return GetValue(false); }
            set { SetValue(value); }
        }

        /// <summary>
        /// View model used to provide database administrator credentials. The administrator is required to create the databases and their schema.
        /// </summary>
        public DatabaseAdminViewModel AdminUser { get; }

        /// <summary>
        /// View model used to provide database user credentials. The database user is used by the runtime instances to access the configuration.
        /// </summary>
        public DatabaseUserViewModel RuntimeUser { get; }

        /// <summary>
        /// Command used to initiate a call to <see cref="CheckAccessAsync"/>.
        /// </summary>
        public ICommand CheckAccessCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseCredentialsViewModel"/> class.
        /// </summary>
        public DatabaseCredentialsViewModel(Func<IEnumerable<ComponentDatabase>> componentDatabase, IDatabaseLocation location, ISettingsService settings)
            : base(settings.Bootstrapper, settings.Logger)
        {
            _Location = location;

            CheckAccessCommand = new DelegateCommand(() => CheckAccessAsync());
            AdminUser = RegisterSubViewModel(new DatabaseAdminViewModel(componentDatabase, _Location, settings));
            RuntimeUser = RegisterSubViewModel(new DatabaseUserViewModel(componentDatabase, AdminUser, _Location, settings));
        }

        /// <summary>
        /// Checks whether the administrator and the runtime user are able to access their databases.
        /// </summary>
        public async Task<IEnumerable<(string databaseName, DatabaseConnectionTestResult connectionTestResult)>> CheckAccessAsync()
        {
            // Any server name that does not start with "(local)" counts as remote, compared
            // case-insensitively, so "(LOCAL)\SQLEXPRESS" is local and "db01" is remote. An empty
            // or whitespace name is never remote.
            IsServerRemote = _Location.SqlServer.IsNotNullOrWhiteSpace() && !_Location.SqlServer.StartsWith("(local)", StringComparison.OrdinalIgnoreCase);

            // Without a server name no connection can be tested, so both flags are reset below and
            // the caller gets null instead of a result list.
            if (_Location.SqlServer.IsNotNullOrWhiteSpace())
            {
                // The predicate passed in accepts a test run only when no database reported
                // ConnectionFailed. Which outcomes count as reachable is decided here,
                // not in the admin view model.
                var results = await AdminUser.TestAdminCredentialsAsync(x => x.All(i => i.Info.Result != DatabaseConnectionTestResult.ConnectionFailed));

                // Only the first database's result is used to decide whether SQL authentication is
                // offered. A null answer from the server test counts as not available.
                IsSqlAuthenticationAvailable = results.First().Info.IsSqlAuthenticationEnabled ?? false;

                // A database that does not exist yet is accepted as well as Ok, because the
                // administrator account creates it later. Runtime user syntax only matters for a
                // remote server; on a local server that check is skipped.
                IsConfigurationValid = results.All(e => e.Info.Result == DatabaseConnectionTestResult.SuccessButDatabaseDoesNotExist ||
                                                        e.Info.Result == DatabaseConnectionTestResult.Success) &&
                                       AdminUser.AreAdministrativeCredentialsValid &&
                                       (!IsServerRemote || RuntimeUser.IsSyntaxValid);

                // Callers see only the database name and the bare result code, not the SQL
                // authentication detail.
                return results.Select(e => (e.DatabaseName, e.Info.Result));
            }

            IsSqlAuthenticationAvailable = false;
            IsConfigurationValid = false;
            return null;
        }

        /// <summary>
        /// Loads the view model from the specified <paramref name="credentials"/>.
        /// </summary>
        public void LoadFromModel(DatabaseCredentials credentials)
        {
            AdminUser.LoadFromModel(credentials.AdminUser);
            RuntimeUser.LoadFromModel(credentials.RuntimeUser);
        }

        /// <summary>
        /// Saves the view model to a model class.
        /// </summary>
        /// <returns>Returns a new model class containing the values.</returns>
        public DatabaseCredentials SaveToModel()
        {
            return new DatabaseCredentials(AdminUser.SaveToModel(), RuntimeUser.SaveToModel());
        }

        /// <summary>
        /// Validates the view model and its children. In case of errors the <see cref="BundleViewModel.Validate"/> method is called. In addition, the event <see cref="BundleViewModel.ValidationFailed"/> will be raised.
        /// </summary>
        public async Task<bool> ValidateAsync()
        {
            // A configuration already confirmed by the last access check passes without repeating
            // the checks or the connection test.
            if (IsConfigurationValid)
            {
                return true;
            }

            // Setup credentials are checked before the runtime ones, so only one error dialog is
            // shown, and it names the first failing account.
            if (!AdminUser.AreAdministrativeCredentialsValid)
            {
                HandleValidationError(Resources.DatabaseCredentialsViewModel_ValidateAsync_InvalidSetupCredentials_Headline, Resources.DatabaseCredentialsViewModel_ValidateAsync_InvalidSetupCredentials_Text);
                return false;
            }

            // The password is only validated when the username passes, because the ||
            // short-circuits.
            if (!await RuntimeUser.ValidateUsernameAsync(false) || !RuntimeUser.ValidatePassword())
            {
                HandleValidationError(Resources.DatabaseCredentialsViewModel_ValidateAsync_InvalidRuntimeCredentials_Headline, Resources.DatabaseCredentialsViewModel_ValidateAsync_InvalidRuntimeCredentials_Text);
                return false;
            }

            // Same acceptance rule as IsConfigurationValid: only SuccessButDatabaseDoesNotExist and
            // Ok pass, and no result without a server name. No error dialog is raised on this path.
            var results = await CheckAccessAsync();
            if (results == null || results.Any(e => e.connectionTestResult != DatabaseConnectionTestResult.SuccessButDatabaseDoesNotExist &&
                                                    e.connectionTestResult != DatabaseConnectionTestResult.Success))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the view model from the specified bootstrapper.
        /// </summary>
        public void LoadFromBootstrapper(IBootstrapper bootstrapper)
        {
            // The prefixes pick the bootstrapper variable set for each account, so the admin and
            // runtime values never overwrite each other.
            AdminUser.LoadFromBootstrapper(bootstrapper, "DatabaseAdmin");
            RuntimeUser.LoadFromBootstrapper(bootstrapper, "DatabaseRuntime");
        }

        /// <summary>
        /// Updates the values in the current view model with the data from <paramref name="other"/>.
        /// </summary>
        public void UpdateFrom(DatabaseCredentialsViewModel other)
        {
            // Sub view models are copied first, then the flags, so the copied flags are the last
            // values set.
            AdminUser.UpdateFrom(other.AdminUser);
            RuntimeUser.UpdateFrom(other.RuntimeUser);

            IsConfigurationValid = other.IsConfigurationValid;
            IsServerRemote = other.IsServerRemote;
            IsSqlAuthenticationAvailable = other.IsSqlAuthenticationAvailable;
        }
    }
}
