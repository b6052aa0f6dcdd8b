/*
 * Collects and checks administrative database credentials for setup. The username and password
 * fields come from the base class, and each check tests them against every database the component
 * provider yields on the configured SQL Server. The per-database results become a validity flag, a
 * list of distinct update blocks and, when allowed, an error message for the first failing
 * database. Editing works on a copy shown in a dialog, and the copy's credential, blocks and
 * validity are copied back only when the dialog is confirmed. UpdateFrom copies another instance's
 * state in place and then raises CredentialsUpdated.
 */
using InfiniTec.Collection.Generic;

using Brarebex.Collections.Generic;
using Brarebex.EvdaDor.Setup.UI.Components;
using Brarebex.EvdaDor.Setup.UI.Database;
using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI;
using Brarebex.EvdaDor.UI.Dialogs;
using Brarebex.EvdaDor.UI.ViewModels;
using EvdaDor.Common.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Brarebex.EvdaDor.Setup.UI.DatabaseUser
{
    public class DatabaseAdminViewModel : DatabaseUserBaseViewModel, ICredential
    {
        /// <summary>
        /// Stays false until a test has run. It is set by ValidateDialogAsync,
        /// TestAdminCredentialForMajorUpgrade, TestAdminCredentialsAsync, the private LoadFromModel
        /// overload and UpdateFrom.
        /// </summary>
        public bool AreAdministrativeCredentialsValid { get => GetValue(false); set => SetValue(value); }

        private readonly IWindowsOSService _WindowsOS;

        public ObservableCollection<string> RequiredAdministrativePermissions { get; }

        /// <summary>
        /// UpdateBlockStatus and the private LoadFromModel overload assign a new list here.
        /// UpdateFrom refills the existing list instead. After UpdateBlockStatus it holds no
        /// UpdateBlockType.None entries and no duplicate (name, block) pairs.
        /// </summary>
        public List<(string DatabaseName, UpdateBlockType UpdateBlock)> UpdateBlocks = new List<(string, UpdateBlockType)>();

        public DatabaseAdminViewModel(Func<IEnumerable<ComponentDatabase>> componentDatabaseProvider, IDatabaseLocation location, ISettingsService settings) : base(
            componentDatabaseProvider,
            location,
            settings)
        {
            // The permission list is read from settings.Database once, when the instance is built.
            RequiredAdministrativePermissions = new ObservableCollection<string>(settings.Database.RequiredAdministrativePermissions());
            _WindowsOS = settings.WindowsOS;
        }

        /// <summary>
        /// The password is read from the confirm-password child on each access. No separate copy is
        /// kept.
        /// </summary>
        string ICredential.Password
        {
            get
            {
                return ConfirmPassword.SaveToModel();
            }
        }

        protected override void ModifyUserExecuted()
        {
            // The dialog edits a scratch copy, so cancelling leaves this instance's credential,
            // blocks and validity unchanged.
            var viewModel = new DatabaseAdminViewModel(ComponentDatabaseProvider, Location, Settings);
            viewModel.LoadFromModel(SaveToModel());

            if (!ShowItemDialog(viewModel, m => new DatabaseAdminDialog(m), true))
            {
                return;
            }

            // The credential goes through the base LoadFromModel. Blocks and validity are taken
            // from the copy as its last test left them.
            LoadFromModel(
                viewModel.SaveToModel(),
                viewModel.UpdateBlocks,
                viewModel.AreAdministrativeCredentialsValid);
        }

        /// <summary>
        /// ToList gives this instance its own list, so it does not share the dialog copy's list.
        /// </summary>
        private void LoadFromModel(Credential credentials, IEnumerable<(string DatabaseName, UpdateBlockType UpdateBlock)> updateBlock, bool areAdministrativeCredentialsValid)
        {
            LoadFromModel(credentials);

            UpdateBlocks = updateBlock.ToList();
            AreAdministrativeCredentialsValid = areAdministrativeCredentialsValid;
        }

        /// <summary>
        /// Checks run cheapest first: the username, then the password, both with messages, and only
        /// then the live database test. If a local check fails, it returns false without contacting
        /// the server.
        /// </summary>
        public async override Task<bool> ValidateDialogAsync()
        {
            if (!ValidateUsernameCore(true))
            {
                { return false; }
            }

            if (!ConfirmPassword.ValidatePasswordIsSetIfMandatory(true))
            {
                return false;
            }

            // The always-true callback allows the error message, so the first failing database is
            // reported to the user before false is returned.
            await TestAdminCredentialsAsync(_ => true);

            return AreAdministrativeCredentialsValid;
        }

        private async Task<IReadOnlyList<(string DatabaseName, DatabaseConnectionTestResultInfo Info)>> TestAdminCredentialsCoreAsync()
        {
            // The credential is read once, so every database is tested with the same username and
            // password even if the fields change while the tests are awaited.
            var credentialModel = SaveToModel();

            // Any exception is logged and turned into a SqlError result. A single failing database
            // therefore yields a result instead of faulting the whole batch.
            async Task<DatabaseConnectionTestResultInfo> TestCredentialAsync(Credential credential, string databaseName)
            {
                try
                {
                    // The fallback text is logged when the credential or its username is null.
                    Settings.Logger.Log($"Checking database access. Server {Location.SqlServer}, database {databaseName}, credential {credential?.Username ?? "Integrated auth"}", nameof(TestAdminCredentialsCoreAsync));
                    var result = await Settings.Database.TestAdminCredential(Location.SqlServer, credential, databaseName);
                    Settings.Logger.Log($"Result for database {databaseName}: {result.Result}. Database version: {result.DatabaseVersion}; Missing permissions: {string.Join(", ", result.MissingPermissions)}", nameof(TestAdminCredentialsCoreAsync));
                    return result;
                }
                catch (Exception ex)
                {
                    Settings.Logger.Log($"Failed to test the connection on database {databaseName}. Error: {ex}", nameof(TestAdminCredentialsCoreAsync));
                    return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlError);
                }
            }

            // Each database name is paired with its test task, and all tasks are awaited through
            // WhenAll in parallel mode. The Result of each task is read only after that await.
            return (await ComponentDatabaseProvider().Select(e => (DatabaseName: e.GetDatabaseName(Settings), TestResult: TestCredentialAsync(credentialModel, e.GetDatabaseName(Settings)))).WhenAll(e => e.TestResult, TaskExecutionMode.Parallel))
                .Select(e => (e.DatabaseName, e.TestResult.Result))
                .ToList();
        }

        /// <summary>
        /// Runs without any error message. Validity is true only if each result is Success or
        /// SuccessButDatabaseDoesNotExist, and an empty result list gives true. Example: two
        /// databases, one Success and one LoginFailed, give false and a single
        /// AdminCredentialsRequired block.
        /// </summary>
        public async Task TestAdminCredentialForMajorUpgrade()
        {
            var adminCredentialsResults = await TestAdminCredentialsCoreAsync();
            this.AreAdministrativeCredentialsValid = adminCredentialsResults.All(e => e.Info.Result == DatabaseConnectionTestResult.Success || e.Info.Result == DatabaseConnectionTestResult.SuccessButDatabaseDoesNotExist);

            UpdateBlockStatus(adminCredentialsResults);
        }

        /// <summary>
        /// Maps each result to a block. LoginFailed and InsufficientPermissions both become
        /// AdminCredentialsRequired, while ConnectionFailed and SqlError both become
        /// DatabaseConnectionFailed. InvalidMachineNameProperty makes validity false but adds no
        /// block, so the flag can be false while the list is empty.
        /// </summary>
        private void UpdateBlockStatus(IEnumerable<(string DatabaseName, DatabaseConnectionTestResultInfo Info)> infos)
        {
            this.UpdateBlocks = infos.Select(delegate ((string databaseName, DatabaseConnectionTestResultInfo info) e)
            {
                var databaseName = e.databaseName;
                switch (e.info.Result)
                {
                    case DatabaseConnectionTestResult.ConnectionFailed:
                        return (databaseName, UpdateBlockType.DatabaseConnectionFailed);
                    case DatabaseConnectionTestResult.SqlServerVersionToLow:
                        return (databaseName, UpdateBlockType.SqlVersionTooLow);
                    case DatabaseConnectionTestResult.LoginFailed:
                        return (databaseName, UpdateBlockType.AdminCredentialsRequired);
                    case DatabaseConnectionTestResult.InsufficientPermissions:
                        return (databaseName, UpdateBlockType.AdminCredentialsRequired);
                    case DatabaseConnectionTestResult.DatabaseToLarge:
                        return (databaseName, UpdateBlockType.SqlExpressDatabaseTooBig);
                    case DatabaseConnectionTestResult.SqlError:
                        return (databaseName, UpdateBlockType.DatabaseConnectionFailed);
                    default:
                        // Success, SuccessButDatabaseDoesNotExist and InvalidMachineNameProperty produce no block
                        // and are filtered out below.
                        return (databaseName, UpdateBlockType.None);
                }
            }).Where(e => e.Item2 != UpdateBlockType.None).Distinct().ToList();
        }


        /// <summary>
        /// The caller's callback receives the full result list and decides whether a message may be
        /// shown. The same list is returned, so the caller can inspect each database's outcome.
        /// </summary>
        public async Task<IReadOnlyList<(string DatabaseName, DatabaseConnectionTestResultInfo Info)>> TestAdminCredentialsAsync(Func<IReadOnlyList<(string DatabaseName, DatabaseConnectionTestResultInfo Info)>, bool> showErrorWindow)
        {
            IReadOnlyList<(string DatabaseName, DatabaseConnectionTestResultInfo Info)> info = null;

            await ExecuteOperationAsync(async () => info = await TestAdminCredentialsCoreAsync());

            // The callback is invoked exactly once, even when every database succeeded, and before
            // the results are evaluated.
            AreAdministrativeCredentialsValid = ShowErrorResult(info, showErrorWindow(info));
            UpdateBlockStatus(info);

            return info;
        }

        /// <summary>
        /// Stops at the first database that failed and reports only that one. It returns true only
        /// if every result is Success or SuccessButDatabaseDoesNotExist; an empty list also gives true.
        /// </summary>
        private bool ShowErrorResult(IEnumerable<(string DatabaseName, DatabaseConnectionTestResultInfo Info)> testResults, bool showErrorWindow)
        {
            foreach ((var databaseName, var info) in testResults)
            {
                if (info.Result != DatabaseConnectionTestResult.Success && info.Result != DatabaseConnectionTestResult.SuccessButDatabaseDoesNotExist)
                {
                    // With messages off, the first failure returns false at once and nothing is
                    // shown.
                    if (!showErrorWindow)
                    {
                        return false;
                    }

                    switch (info.Result)
                    {
                        case DatabaseConnectionTestResult.ConnectionFailed:
                            {
                                HandleValidationError(Resources.DatabaseConnectionTestResult_ConnectionFailed, string.Format(Resources.DatabaseConnectionTestResult_ServerReturnedError, info.Error));
                                break;
                            }

                        case DatabaseConnectionTestResult.InsufficientPermissions:
                            {
                                HandleValidationError(Resources.DatabaseConnectionTestResult_InsufficientPermissions, string.Format(Resources.DatabaseConnectionTestResult_UserIsMissingPermissions, databaseName, info.MissingPermissions.Join(Resources.CommaAndSpaceText, Resources.AndWithSpacesText)));
                                break;
                            }

                        case DatabaseConnectionTestResult.SqlServerVersionToLow:
                            {
                                HandleValidationError(Resources.DatabaseConnectionTestResult_SqlServerVersionToLow, Resources.DatabaseConnectionTestResult_RequiredSqlServerVersion);
                                break;
                            }
                        case DatabaseConnectionTestResult.InvalidMachineNameProperty:
                            {
                                HandleValidationError(Resources.DatabaseConnectionTestResult_InvalidMachineName, Resources.DatabaseConnectionTestResult_RenamedSqlServerDetected);
                                break;
                            }
                        case DatabaseConnectionTestResult.SqlError:
                            {
                                HandleValidationError(Resources.DatabaseConnectionTestResult_SqlError, string.Format(Resources.DatabaseConnectionTestResult_ServerReturnedError, info.Error));
                                break;
                            }

                        case DatabaseConnectionTestResult.LoginFailed:
                            {
                                HandleValidationError(Resources.DatabaseConnectionTestResult_LoginFailed, Resources.DatabaseConnectionTestResult_SqlError_Text);
                                break;
                            }
                        case DatabaseConnectionTestResult.DatabaseToLarge:
                            {
                                // The message names both the database and the SQL Server location.
                                HandleValidationError(Resources.DatabaseConnectionTestResult_DatabaseTooBig_Headline,
                                    string.Format(Resources.DatabaseAdminViewModel_ShowErrorResult_DatabaseTooBig_Text, databaseName, Location.SqlServer));

                                break;
                            }

                        default:
                            // Reached only while dialogs are enabled, for a result that has no
                            // message here. SuccessButDatabaseDoesNotExist never gets this far.
                            throw new ArgumentOutOfRangeException();
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Nothing is written here. The call always completes with true.
        /// </summary>
        public override Task<bool> SaveDataAsync()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Raised only at the end of UpdateFrom, after all fields are copied, so handlers see the
        /// new state.
        /// </summary>
        public event EventHandler CredentialsUpdated;

        public void UpdateFrom(DatabaseAdminViewModel other)
        {
            base.UpdateFrom(other);

            AreAdministrativeCredentialsValid = other.AreAdministrativeCredentialsValid;

            // Replace is called on the existing collections, which keeps their identity, unlike
            // LoadFromModel, which assigns a new UpdateBlocks list.
            UpdateBlocks.Replace(other.UpdateBlocks, false);
            RequiredAdministrativePermissions.Replace(other.RequiredAdministrativePermissions, false);

            CredentialsUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
