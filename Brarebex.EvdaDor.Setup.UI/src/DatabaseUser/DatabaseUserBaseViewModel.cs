/*
 * Shared base for database user view models. It holds a username, a confirm-password child, the
 * component database provider, the server location and the settings, plus a command that starts
 * the subclass's editing flow. Credentials move in through a Credential model, bootstrapper
 * variables or another instance, and move out as a new Credential.
 */
using Brarebex.EvdaDor.Setup.UI.Components;
using Brarebex.EvdaDor.Setup.UI.Database;
using Brarebex.EvdaDor.Setup.UI.Installer;
using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI.Commands;
using Brarebex.EvdaDor.UI.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows.Input;


namespace Brarebex.EvdaDor.Setup.UI.DatabaseUser
{
    public abstract class DatabaseUserBaseViewModel : BundleViewModel
    {
        protected abstract void ModifyUserExecuted();

        protected Func<IEnumerable<ComponentDatabase>> ComponentDatabaseProvider { get; }
        protected ISettingsService Settings { get; }
        protected IDatabaseLocation Location { get; }

        public string Username { get => GetValue<string>(null); set => SetValue(value); }

        public ICommand ChangeUserCommand { get; }

        #region Passwords
        public ConfirmPasswordViewModel ConfirmPassword { get; }
        #endregion

        /// <summary>
        /// Both variables must be present, or nothing changes. Example: the prefix "Admin" reads
        /// "AdminUsername" and "AdminPassword". A null bootstrapper throws before any lookup.
        /// </summary>
        public void LoadFromBootstrapper(IBootstrapper bootstrapper, string variablePrefix)
        {
            if (bootstrapper == null)
                throw new ArgumentNullException(nameof(bootstrapper));

            if (bootstrapper.TryGetStringValue(variablePrefix + "Username", out string username) &&
                bootstrapper.TryGetStringValue(variablePrefix + "Password", out string password))
            {
                Username = username;
                ConfirmPassword.LoadFromModel(password);
            }
        }

        protected DatabaseUserBaseViewModel(
            Func<IEnumerable<ComponentDatabase>> componentDatabaseProvider,
            IDatabaseLocation location,
            ISettingsService settings) : base(settings.Bootstrapper, settings.Logger)
        {
            ComponentDatabaseProvider = componentDatabaseProvider;
            Settings = settings;
            Location = location;
            // Only a delegate to the override is created here. The subclass code runs when the
            // command executes, after construction has finished.
            ChangeUserCommand = new DelegateCommand(ModifyUserExecuted);

            ConfirmPassword = new ConfirmPasswordViewModel(true);
        }

        #region Model
        public void LoadFromModel(Credential credentials)
        {
            // A null credential is ignored and the current fields stay as they are.
            if (credentials == null)
                return;

            Username = credentials.Username;

            ConfirmPassword.LoadFromModel(credentials.Password);
        }

        public Credential SaveToModel()
        {
            // A new Credential is built on each call, even when Username is null.
            return new Credential(Username, ConfirmPassword.SaveToModel());
        }
        #endregion

        protected bool ValidateUsernameCore(bool displayErrorMessage)
        {
            // Whitespace-only usernames count as missing. With displayErrorMessage false, the
            // check is silent.
            if (Username.IsNullOrWhiteSpace())
            {
                if (displayErrorMessage)
                {
                    HandleValidationError(Resources.DatabaseUserViewModel_ValidateUsername_MissingUsernameHeadline, Resources.DatabaseUserViewModel_ValidateUsername_MissingUsernameMessage);
                }

                return false;
            }

            return true;
        }

        protected void UpdateFrom(DatabaseUserBaseViewModel other)
        {
            Username = other.Username;
            // The password is copied through SaveToModel and LoadFromModel, so the two instances
            // do not share a ConfirmPasswordViewModel.
            ConfirmPassword.LoadFromModel(other.ConfirmPassword.SaveToModel());
        }
    }
}
