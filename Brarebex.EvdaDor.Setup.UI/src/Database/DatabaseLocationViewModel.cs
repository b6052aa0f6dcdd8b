using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Brarebex.Collections.Generic;
using Brarebex.EvdaDor.Setup.UI.Installer;
using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI.Commands;

namespace Brarebex.EvdaDor.Setup.UI.Database
{
    /// <summary>
    /// Describes a user interface used to configure database credentials.
    /// </summary>
    public class DatabaseLocationViewModel : BundleViewModel, IDatabaseLocation
    {
        private readonly ISettingsService _Settings;

        /// <summary>
        /// Gets or sets a value indicating the name of the SQL server.
        /// </summary>
        public string SqlServerName
        {
            get { return GetValue<string>(null); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Gets the collection containing the list of SQL instances available on the local machine.
        /// </summary>
        public ObservableCollection<string> AvailableDatabases { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseLocationViewModel"/> class.
        /// </summary>
        public DatabaseLocationViewModel(ISettingsService settings)
            : base(settings.Bootstrapper, settings.Logger)
        {
            _Settings = settings;

            // A refresh asks for a new discovery. The constructor call below reuses whatever
            // enumeration the settings service already holds.
            RefreshAvailableInstancesCommand = new DelegateCommand(() => LoadAvailableInstancesAsync(true));

            // Not awaited: the list fills in when discovery finishes, so the dialog can show
            // before the instances are known.
            LoadAvailableInstancesAsync(false);
        }

        /// <summary>
        /// Command used to initiate a call to <see cref="LoadAvailableInstancesAsync"/>
        /// </summary>
        public ICommand RefreshAvailableInstancesCommand { get; }

        private void LoadAvailableInstancesAsync(bool forceNewDiscovery)
        {
            // The work is wrapped by ExecuteOperationAsync, so the enumeration wait goes through
            // the base class's operation handling.
            ExecuteOperationAsync(async () =>
            {
                if (forceNewDiscovery)
                {
                    // Starts a new enumeration. Awaiting AvailableDatabases afterwards relies on
                    // that property reflecting the newly started run.
                    _Settings.Database.StartEnumerateSqlInstancesAsync();
                }

                var databases = await _Settings.Database.AvailableDatabases;

                // Clear then AddRange replaces the list in full, so instances that have gone away
                // disappear instead of piling up across refreshes.
                AvailableDatabases.Clear();
                AvailableDatabases.AddRange(databases);
            });
        }

        /// <summary>
        /// Implements the <see cref="IDatabaseLocation"/> interface.
        /// </summary>
        string IDatabaseLocation.SqlServer => SqlServerName;

        /// <summary>
        /// Loads the view model from the specified <paramref name="location"/>.
        /// </summary>
        public void LoadFromModel(DatabaseLocation location)
        {
            // Null or whitespace from the model becomes an empty string, so the bound text box
            // never holds null after a load.
            SqlServerName = string.IsNullOrWhiteSpace(location.SqlServer) ? string.Empty : location.SqlServer;
        }

        /// <summary>
        /// Saves the view model to a model class.
        /// </summary>
        /// <returns>Returns a new model class containing the values.</returns>
        public DatabaseLocation SaveToModel()
        {
            return new DatabaseLocation(SqlServerName);
        }

        /// <summary>
        /// Validates the dialog. In case of errors the <see cref="BundleViewModel.Validate"/> method is called. In addition, the event <see cref="BundleViewModel.ValidationFailed"/> will be raised.
        /// </summary>
        public override bool ValidateDialog()
        {
            // A server name made only of whitespace is rejected the same way as an empty one.
            if (SqlServerName.IsNullOrWhiteSpace())
            {
                HandleValidationError(Resources.DatabaseLocationViewModel_ValidateDialog_MissingServerHeadline, Resources.DatabaseLocationViewModel_ValidateDialog_MissingServerMessage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the view model from the specified bootstrapper.
        /// </summary>
        public void LoadFromBootstrapper(IBootstrapper bootstrapper)
        {
            if (bootstrapper == null)
            {
                throw new ArgumentNullException(nameof(bootstrapper));
            }

            // The value from the bootstrapper overrides the current name only when the
            // "DatabaseServer" variable exists. Otherwise the current name is kept.
            if (bootstrapper.TryGetStringValue("DatabaseServer", out var value))
            {
                SqlServerName = value;
            }
        }

        /// <summary>
        /// Updates the values in the current view model with the data from <paramref name="other"/>.
        /// </summary>
        public void UpdateFrom(DatabaseLocationViewModel other)
        {
            SqlServerName = other.SqlServerName;
            // Replace copies the entries into this instance's collection, so bindings to
            // AvailableDatabases stay attached.
            AvailableDatabases.Replace(other.AvailableDatabases);
        }
    }
}
