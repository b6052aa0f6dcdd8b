using System;
using System.Configuration;

namespace Brarebex.EvdaDor.WebPortal
{
    /// <summary>
    /// This configuration elements contains configuration for the EvdaDor Web Portal connector.
    /// </summary>
    public sealed class WebPortalFeatureConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// Gets or sets a value indicating whether password management is enabled.
        /// </summary>
        [ConfigurationProperty("isPasswordManagementEnabled", DefaultValue = true)]
        public bool IsPasswordManagementEnabled
        {
            // The getters unbox directly; the declared DefaultValue keeps the stored value from
            // being null when the attribute is missing.
            get
            {
                return (bool) this["isPasswordManagementEnabled"];
            }

            set
            {
                this["isPasswordManagementEnabled"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether PDF mails are available.
        /// </summary>
        [ConfigurationProperty("isPdfReplyEnabled", DefaultValue = true)]
        public bool IsPdfReplyEnabled
        {
            get
            {
                return (bool) this["isPdfReplyEnabled"];
            }

            set
            {
                this["isPdfReplyEnabled"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether large file tranfer is available.
        /// </summary>
        [ConfigurationProperty("isLargeFileTransferEnabled", DefaultValue = true)]
        public bool IsLargeFileTransferEnabled
        {
            get
            {
                return (bool) this["isLargeFileTransferEnabled"];
            }

            set
            {
                this["isLargeFileTransferEnabled"] = value;
            }
        }

        /// <summary>
        /// Accepts the no longer used size attributes without error.
        /// </summary>
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // These attribute names are accepted and ignored, so existing configuration files that
            // still contain them load without a ConfigurationErrorsException.
            switch (name)
            {
                case "largeFileThreshold":
                    return true;
                case "largeFileLimit":
                    return true;
                case "maximumMailSize":
                    return true;
                default:
                    // Every other unknown attribute keeps the base behaviour, which still rejects
                    // it.
                    return base.OnDeserializeUnrecognizedAttribute(name, value);
            }
        }

        /// <summary>
        /// Gets or sets the default file life time.
        /// </summary>
        [ConfigurationProperty("defaultFileLifeTime", DefaultValue = "30.00:00:00")]
        public TimeSpan DefaultFileLifeTime
        {
            // The string default "30.00:00:00" is converted to a TimeSpan of 30 days by the
            // configuration type converter.
            get
            {
                return (TimeSpan) this["defaultFileLifeTime"];
            }

            set
            {
                this["defaultFileLifeTime"] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether cooperate the configured anti virus engine for large files.
        /// </summary>
        [ConfigurationProperty("useCyrenAntivirus", DefaultValue = true)]
        public bool UseCyrenAntivirus
        {
            get
            {
                return (bool) this["useCyrenAntivirus"];
            }

            set
            {
                this["useCyrenAntivirus"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the password strength for mail encryption with PDFMail.
        /// </summary>
        [ConfigurationProperty("passwordStrength", DefaultValue = PdfMailPasswordStrength.Secure)]
        public PdfMailPasswordStrength PasswordStrength
        {
            // An unknown enum name in the file fails when the configuration is loaded, not here in
            // the getter.
            get
            {
                return (PdfMailPasswordStrength) this["passwordStrength"];
            }

            set
            {
                this["passwordStrength"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the password expiration timespan.
        /// </summary>
        /// <value>
        /// The password expiration timespan.
        /// </value>
        [ConfigurationProperty("resetPasswordExpiration", DefaultValue = "12:00:00")]
        public TimeSpan ResetPasswordExpiration
        {
            // The default "12:00:00" parses as 12 hours, not as a time of day.
            get => (TimeSpan) this["resetPasswordExpiration"];
            set => this["resetPasswordExpiration"] = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the encryption keys for quarantined files should get stored.
        /// </summary>
        /// <value>
        /// <c>true</c> if the encryption keys should get stored; otherwise, <c>false</c>.
        /// </value>
        [ConfigurationProperty("storeEncryptionKeysForQuarantinedFiles", DefaultValue = true)]
        public bool StoreEncryptionKeysForQuarantinedFiles
        {
            get
            {
                return (bool) this["storeEncryptionKeysForQuarantinedFiles"];
            }

            set
            {
                this["storeEncryptionKeysForQuarantinedFiles"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether attachments should be avoided in mail encryption via PDFMail.
        /// </summary>
        /// <value>
        ///   <c>true</c> if attachments should be handed over to the web portal; otherwise, <c>false</c>.
        /// </value>
        [ConfigurationProperty("avoidAttachmentsInPdfMail")]
        public bool AvoidAttachmentsInPdfMail
        {
            // No DefaultValue is declared, so a missing attribute reads as false, unlike the flags
            // above that default to true.
            get
            {
                return (bool) this["avoidAttachmentsInPdfMail"];
            }

            set
            {
                this["avoidAttachmentsInPdfMail"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Mails without invitation are enabled for external users.
        /// </summary>
        /// <value>
        ///   <c>true</c> if Mails without invitation are enabled for external users; otherwise, <c>false</c>.
        /// </value>
        [ConfigurationProperty("areMailsWithoutInvitationEnabled")]
        public bool AreMailsWithoutInvitationEnabled
        {
            // With no DefaultValue given, this flag is false unless it is set explicitly in the
            // configuration.
            get
            {
                return (bool) this["areMailsWithoutInvitationEnabled"];
            }
            
            set
            {
                this["areMailsWithoutInvitationEnabled"] = value;
            }
        }

    }
}
