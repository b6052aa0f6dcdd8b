namespace Brarebex.EvdaDor.RazorModels
{
    /// <summary>
    /// Represents the type of the invitation mail / passwordless push notification
    /// </summary>
    public enum InvitationType
    {
        /// <summary>
        /// Should not be used
        /// </summary>
        None,

        /// <summary>
        /// The invitation is sent to a new EvdaDor WebPortal user (user name, temporary password, URL)
        /// </summary>
        New,

        /// <summary>
        /// An existing user requested a new temporary password
        /// </summary>
        ResetPassword,

        /// <summary>
        /// To force a 2FA user to setup their 2FA provider a reminder mail is sent
        /// </summary>
        Reminder
    }
}
