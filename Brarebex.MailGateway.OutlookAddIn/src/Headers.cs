/*
 * Gathers a fixed set of mail header definitions into one static catalogue, each pairing an X-
 * prefixed header name with a short label string. The fields are readonly and created once, so
 * every caller shares the same instances rather than spelling header names by hand.
 */
namespace Brarebex.MailGateway.OutlookAddIn
{
    /// <summary>
    /// Holds only static fields and no per-message state, so callers just read these shared
    /// references.
    /// </summary>
    public static class Headers
    {
        /// <summary>
        /// The header name comes first and its short label second; header names here mix casing,
        /// such as X-De-Mail beside X-de-mail.
        /// </summary>
        public static readonly HeaderDefinition AutomaticEncryption = new HeaderDefinition(@"X-enQsig-AutomaticEncryption", @"Autoverschlüsseln");
        public static readonly HeaderDefinition SymmetricEncryptionPassword = new HeaderDefinition(@"X-enQsig-SymmetricEncryptionPassword", @"PW");
        public static readonly HeaderDefinition SymmetricEncryptionNotificationAddress = new HeaderDefinition(@"X-enQsig-SymmetricEncryptionNotificationAddress", @"SMS");
        public static readonly HeaderDefinition ConvertMailContentToPdf = new HeaderDefinition(@"X-enQsig-ConvertMailContentToPdf", @"PDF");
        /// <summary>
        /// The header name is longer than the field name and ends in
        /// ForcePasswordNotificationOfSender.
        /// </summary>
        public static readonly HeaderDefinition ForcePasswordNotification = new HeaderDefinition(@"X-enQsig-SymmetricEncryptionForcePasswordNotificationOfSender", @"PWBericht");
        public static readonly HeaderDefinition Private = new HeaderDefinition(@"X-De-Mail-private", @"Persönlich");
        public static readonly HeaderDefinition SenderAuthenticated = new HeaderDefinition(@"X-De-Mail-authoritative", @"Absenderbestätigt");
        public static readonly HeaderDefinition ConfirmationOfDispatch = new HeaderDefinition(@"X-de-mail-confirmation-of-dispatch", @"Versandbestätigung");
        public static readonly HeaderDefinition ConfirmationOfReceipt = new HeaderDefinition(@"X-de-mail-confirmation-of-receipt", @"Eingangsbestätigung");
        public static readonly HeaderDefinition ConfirmationOfRetrieve = new HeaderDefinition(@"X-de-mail-confirmation-of-retrieve", @"Abholbestätigung");
        /// <summary>
        /// Signature and encryption each get separate Require and Suppress headers rather than one
        /// header carrying a value.
        /// </summary>
        public static readonly HeaderDefinition RequireSignature = new HeaderDefinition(@"X-enQsig-RequireSignature", @"Signiert");
        public static readonly HeaderDefinition SuppressSignature = new HeaderDefinition(@"X-enQsig-SuppressSignature", @"Unsigniert");
        public static readonly HeaderDefinition RequireEncryption = new HeaderDefinition(@"X-enQsig-RequireEncryption", @"Verschlüsselt");
        public static readonly HeaderDefinition SuppressEncryption = new HeaderDefinition(@"X-enQsig-SuppressEncryption", @"Unverschlüsselt");
        /// <summary>
        /// The field name differs from its header, which is RequireAttachmentPassword with the
        /// label AP.
        /// </summary>
        public static readonly HeaderDefinition UrlProtection = new HeaderDefinition(@"X-EvdaDor-RequireAttachmentPassword", @"AP");
        public static readonly HeaderDefinition DocumentOnlyEncryption = new HeaderDefinition(@"X-IDEAL-DocumentOnlyEncryption", @"Doc");
        public static readonly HeaderDefinition PartnerId = new HeaderDefinition(@"X-IDEAL-PartnerId", @"Pid");
        /// <summary>
        /// Here the label repeats the field name instead of a short German word or abbreviation.
        /// </summary>
        public static readonly HeaderDefinition AttachmentConfiguration = new HeaderDefinition(@"X-EvdaDor-AttachmentConfiguration", @"AttachmentConfiguration");
    }
}
