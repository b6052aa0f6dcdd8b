using System.Net;
using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Authentifizierungsinformationen
    /// </summary>
    public sealed class NetworkAuthenticationConfiguration
    {
        /// <summary>
        /// Der Benutzername für die Authentifizierung
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Das Passwort für die Authentifizierung
        /// </summary>
        [System.Obsolete("Obsoleted in 14. Use SecretId instead.")]
        public string Password { get; set; }

        /// <summary>
        /// Werden Authentifizierungsinformationen an dieser Stelle verwendet?
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Geheimnis, dass für die Authentifizierung hinterlegt ist.
        /// </summary>
        public int? SecretId { get; set; }

        /// <summary>
        /// A null credential gives a disabled configuration; otherwise authentication is enabled
        /// and the username and password are copied over.
        /// </summary>
        public static implicit operator NetworkAuthenticationConfiguration(NetworkCredential credential)
        {
            if (credential == null)
            {
                return new NetworkAuthenticationConfiguration
                {
                    IsEnabled = false
                };
            }
            else
            {
                return new NetworkAuthenticationConfiguration
                {
                    IsEnabled = true,
                    Username = credential.UserName,
                    Password = credential.Password
                };
            }
        }

        /// <summary>
        /// Verschlüsselt das Passwort mit einem Sicherheitsdienst
        /// </summary>
        /// <param name="secureDataService"></param>
        [System.Obsolete("Obsoleted in 14. Use SecretId instead.")]
        public void Encrypt(ISecureDataService secureDataService)
        {
            // A null or empty password stays null; otherwise it becomes the Base64 of the
            // protected bytes.
            Password = string.IsNullOrEmpty(Password) ? null : System.Convert.ToBase64String(secureDataService.Protect(Password));
        }

        /// <summary>
        /// Entschlüsselt das Passwort mit einem Sicherheitsdienst
        /// </summary>
        /// <param name="secureDataService"></param>
        [System.Obsolete("Obsoleted in 14. Use SecretId instead.")]
        public void Decrypt(ISecureDataService secureDataService)
        {
            // Reverses Encrypt: Password must be Base64, and a null or empty value yields null.
            Password = string.IsNullOrEmpty(Password) ? null : secureDataService.UnprotectString(System.Convert.FromBase64String(Password), null);
        }

        /// <summary>
        /// Shows only the username and never the password.
        /// </summary>
        public override string ToString()
        {
            if (IsEnabled == false)
            {
                return "No authentication";
            }
            else
            {
                return "User " + Username;
            }
        }
    }
}
