using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Serialization;

namespace Brarebex.EvdaDor.MailRouting.SendConnectors
{
    /// <summary>
    /// Abstrakte Basisklasse für Konfigurationsinformationen von Sendeverbindern.
    /// </summary>
    [JsonTypeInformation]
    public abstract class SendConnectorConfiguration
    {
        /// <summary>
        /// Eindeutiger Schlüssel des Verbinders.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name des Verbinders.
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Gibt an, ob für diesen Connector eine Warnung bzw. ein Problem vorliegt.
        /// </summary>
        [Required]
        public ConnectorIssues Issues { get; set; }

        /// <summary>
        /// Überprüft die Konfiguration auf Richtigkeit
        /// </summary>
        /// <param name="isLocalDelivery">Gibt an ob es sich bei diesem Connector um eine lokale Zustellung handelt.</param>
        /// <param name="isOwnedDomainFunc">Eine Funktion um herauszufinden ob die Domain im internen Adressraum liegt.</param>
        public virtual bool IsValid(bool isLocalDelivery, Func<string, bool> isOwnedDomainFunc)
        {
            var validationResults = new List<ValidationResult>();
            // Passing true validates every attribute, not only Required, and the collected results
            // are discarded, so callers learn only pass or fail.
            return Validator.TryValidateObject(this, new ValidationContext(this), validationResults, true);
        }

        /// <summary>
        /// Offers synchronous encryption of the relevant fields of the implementing instance.
        /// </summary>
        /// <param name="secureDataService">The service to encrypt the values.</param>
        public abstract void Encrypt([NotNull] ISecureDataService secureDataService);

        /// <summary>
        /// Offers synchronous decryption of the relevant fields of the implementing instance.
        /// </summary>
        /// <param name="secureDataService">The service to decrypt the values.</param>
        public abstract void Decrypt([NotNull] ISecureDataService secureDataService);

        /// <summary>
        /// Expects Base64 of the protected bytes as written by Encrypt; any other non-empty text
        /// makes FromBase64String throw a FormatException.
        /// </summary>
        protected static string Decrypt(string encrypted, ISecureDataService secureDataService)
        {
            // Null and empty are passed through unchanged, so an unset secret stays unset after a
            // round trip.
            if (!String.IsNullOrEmpty(encrypted))
            {
                return secureDataService.UnprotectString(Convert.FromBase64String(encrypted));
            }

            return encrypted;
        }

        /// <summary>
        /// Produces Base64 so the protected bytes can be stored as a string; Decrypt reverses this.
        /// </summary>
        protected static string Encrypt(string input, ISecureDataService secureDataService)
        {
            // Null and empty are returned as is, so Decrypt never sees empty Base64 to convert.
            if (!String.IsNullOrEmpty(input))
            {
                return Convert.ToBase64String(secureDataService.Protect(input));
            }

            return input;
        }
    }
}
