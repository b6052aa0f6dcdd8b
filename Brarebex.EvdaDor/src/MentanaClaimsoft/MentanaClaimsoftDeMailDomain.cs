using System;

namespace Brarebex.EvdaDor.MentanaClaimsoft
{
    /// <summary>
    /// Represents a domain name in a de-mail account.
    /// </summary>
    [Serializable]
    public sealed class MentanaClaimsoftDeMailDomain
    {
        /// <summary>
        /// Gets the name of the domain.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the a confirmation of the de-mail shall be sent if the user retrieved the mail from the
        /// de-mail account.
        /// </summary>
        public bool MaySetConfirmationOfRetrieve { get; private set; }

        /// <summary>
        /// Creates a new instance of the <see cref="MentanaClaimsoftDeMailDomain" /> class.
        /// </summary>
        /// <param name="name">Name of the domain.</param>
        /// <param name="maySetConfirmationOfRetrieve">
        /// Indicates whether a confirmation of the de-mail shall be sent if the user
        /// retrieved the mail from the de-mail account.
        /// </param>
        public MentanaClaimsoftDeMailDomain(string name, bool maySetConfirmationOfRetrieve)
        {
            // Neither value is validated; the name may be null or empty.
            Name = name;
            MaySetConfirmationOfRetrieve = maySetConfirmationOfRetrieve;
        }
    }
}
