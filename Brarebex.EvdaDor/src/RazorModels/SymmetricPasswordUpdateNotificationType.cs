namespace Brarebex.EvdaDor.RazorModels
{
    /// <summary>
    /// To communicate that a password was updated to the recipient the WebPortal sends a password via mail
    /// The text in the informative mail is specific to the event and its type
    /// If such a mail should not be sent but the file should be converted without notice its also possible to set a value here
    /// </summary>
    public enum SymmetricPasswordUpdateNotificationType
    {
        /// <summary>
        /// Value should not be used
        /// </summary>
        None,

        /// <summary>
        /// To notify that a new password for the account is available
        /// </summary>
        New,

        /// <summary>
        /// To notify that a new password for the account is available and the old password is not valid any more
        /// </summary>
        Changed,

        /// <summary>
        /// To notify that all passwords are removed but an attachment was sent to the recipient
        /// </summary>
        Removed
    }
}
