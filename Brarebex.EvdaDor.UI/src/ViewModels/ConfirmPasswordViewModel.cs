/*
 * Holds a password and its confirmation entry and checks them before the password is saved.
 * ValidatePassword runs the mandatory check and then the match check, returning at the first
 * failure so at most one error window is shown when showDefaultErrorMessage is true.
 */
using Brarebex.EvdaDor.UI.Properties;

namespace Brarebex.EvdaDor.UI.ViewModels
{
    public class ConfirmPasswordViewModel : MailGatewayViewModelBase
    {
        public string Password
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string ConfirmPassword
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public bool IsPasswordMandatory
        {
            get { return GetValue<bool>(); }
            private set { SetValue(value); }
        }

        public ConfirmPasswordViewModel(bool isPasswordMandatory)
        {
            IsPasswordMandatory = isPasswordMandatory;
        }

        public bool ValidatePassword(bool showDefaultErrorMessage)
        {
            if (!ValidatePasswordIsSetIfMandatory(showDefaultErrorMessage))
            {
                return false;
            }

            if (!ValidatePasswordMatchesConfirmation(showDefaultErrorMessage))
            {
                return false;
            }

            return true;
        }

        public bool ValidatePasswordIsSetIfMandatory(bool showDefaultErrorMessage)
        {
            // IsNullOrWhiteSpace makes a password of only spaces count as missing when one is
            // mandatory.
            if (IsPasswordMandatory && string.IsNullOrWhiteSpace(Password))
            {
                if (showDefaultErrorMessage)
                {
                    ShowErrorWindow(Resources.ConfirmPasswordViewModel_ValidatePassword_EmptyPasswordHeadline, Resources.ConfirmPasswordViewModel_ValidatePassword_EmptyPasswordMessage, true);
                }

                return false;
            }

            return true;
        }

        public bool ValidatePasswordMatchesConfirmation(bool showDefaultErrorMessage)
        {
            // Null and empty are treated alike here, so a null password with an empty confirmation
            // counts as a match.
            if (string.IsNullOrEmpty(Password) && string.IsNullOrEmpty(ConfirmPassword))
            {
                return true;
            }

            // Ordinal comparison is case-sensitive and culture-independent: "Abc" and "abc" do not
            // match.
            if (string.CompareOrdinal(Password, ConfirmPassword) == 0)
            {
                return true;
            }

            if (showDefaultErrorMessage)
            {
                ShowErrorWindow(Resources.ConfirmPasswordViewModel_ValidatePassword_PasswordMismatchHeadline, Resources.ConfirmPasswordViewModel_ValidatePassword_PasswordMismatchMessage, true);
            }

            return false;
        }

        public void LoadFromModel(string password)
        {
            // Both fields get the same value so a freshly loaded model passes the match check.
            Password = password ?? string.Empty;
            ConfirmPassword = password ?? string.Empty;
        }

        public string SaveToModel()
        {
            // Only Password is returned and no validation runs here; callers should call
            // ValidatePassword first if they need that guarantee.
            return Password;
        }
    }
}
