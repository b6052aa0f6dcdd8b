/*
 * Tracks a password-protected PDF produced for a set of recipients. The short constructors record
 * only a status or an error, leaving the passwords, restrictions and algorithm unset. The full
 * ones store the passwords, the restrictions and the algorithm. The PDF-specific algorithm enum is
 * mapped to the shared key algorithm enum before storing. Id joins recipients, filename and user
 * password, so ClearPassword changes the Id of an entry once it has been built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using InfiniTec.Collection.Generic;

using JetBrains.Annotations;

using Brarebex.Net;
using Brarebex.EvdaDor.Security.Cryptography;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    public sealed class PdfEncryption : SymmetricEncryption
    {
        /// <summary>
        /// Set only by the full constructors; the short ones leave the enum default.
        /// </summary>
        private readonly Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm _EncryptionAlgorithm;
        /// <summary>
        /// Starts empty so Recipients and Id work for entries built without recipients.
        /// </summary>
        private IEnumerable<EmailAddress> _Recipients = Enumerable.Empty<EmailAddress>();

        /// <summary>
        /// An error-only entry always gets UnknownError as its status.
        /// </summary>
        public PdfEncryption(string filename, string error)
            : base(filename, SymmetricEncryptionStatus.UnknownError, error)
        {
        }

        public PdfEncryption(string filename, SymmetricEncryptionStatus encryptionStatus)
            : base(filename, encryptionStatus, null)
        {
        }

        /// <summary>
        /// Maps the PDF algorithm first and then delegates, so recipients and password type keep
        /// their defaults.
        /// </summary>
        public PdfEncryption([NotNull] string filename, [NotNull] string userPassword,
            [NotNull] string ownerPassword, PdfRestrictions modificationRestrictions,
            PdfEncryptionAlgorithm encryptionAlgorithm,
            SymmetricEncryptionStatus encryptionStatus = SymmetricEncryptionStatus.Success)
            : this(filename, userPassword, ownerPassword, modificationRestrictions,
                ConvertEncryptionAlgorithm(encryptionAlgorithm), encryptionStatus)
        {
        }

        [JsonConstructor]
        [Browsable(false)]
        public PdfEncryption([NotNull] string filename, [NotNull] string userPassword,
            [NotNull] string ownerPassword, PdfRestrictions modificationRestrictions,
            Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm encryptionAlgorithm,
            SymmetricEncryptionStatus encryptionStatus = SymmetricEncryptionStatus.Success,
            IEnumerable<EmailAddress> recipients = null, SymmetricPasswordType passwordType = SymmetricPasswordType.None, string error = null)
            : base(filename, encryptionStatus, error)
        {
            // An empty filename also throws ArgumentNullException, not just null.
            if (string.IsNullOrEmpty(filename))
                // ReSharper disable once LocalizableElement
                throw new ArgumentNullException(nameof(filename));

            UserPassword = userPassword;
            OwnerPassword = ownerPassword;
            ModificationRestrictions = modificationRestrictions;
            _EncryptionAlgorithm = encryptionAlgorithm;
            PasswordType = passwordType;
            _Recipients = recipients.MaterializeOrEmpty();
        }

        public override SymmetricPasswordType PasswordType { get; protected set; }
        public override PasswordUnvavailabilityReason PasswordUnvavailabilityReason { get; protected set; }

        public override IEnumerable<EmailAddress> Recipients
        {
            get => _Recipients;
            protected set => _Recipients = value;
        }

        public override string Id => GetType().FullName + "." + Recipients.Select(r => r.Address).Join(":") + Filename + UserPassword;

        public string UserPassword { get; private set; }

        public string OwnerPassword { get; }

        public PdfRestrictions ModificationRestrictions { get; }
        public override Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm EncryptionAlgorithm => _EncryptionAlgorithm;

        protected override OperationType OperationType => OperationType.PdfEncryption;

        /// <summary>
        /// Only the two AES values map across; any other value becomes None.
        /// </summary>
        private static Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm ConvertEncryptionAlgorithm(PdfEncryptionAlgorithm algorithm)
        {
            switch (algorithm)
            {
                case PdfEncryptionAlgorithm.Aes_128Bit:
                    return Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm.Aes128;
                case PdfEncryptionAlgorithm.Aes_256Bit:
                    return Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm.Aes256;
                default:
                    return Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm.None;
            }
        }

        /// <summary>
        /// Only the user password is blanked; OwnerPassword is read-only and keeps its value.
        /// </summary>
        protected override void ClearPassword()
        {
            UserPassword = string.Empty;
        }
    }
}
