/*
 * Serializable, sealed credential pair that records a DatabaseAuthenticationType alongside the
 * inherited username and password.
 */
using System;

namespace EvdaDor.Common.Data
{
    [Serializable]
    public sealed class DatabaseAuthentication : Authentication
    {
        public DatabaseAuthentication(DatabaseAuthenticationType authenticationType, string username, string password) :
            base(username, password)
        {
            AuthenticationType = authenticationType;
        }

        /// <summary>
        /// Leaves AuthenticationType at its default value and both credentials null.
        /// </summary>
        public DatabaseAuthentication()
        {
        }

        public DatabaseAuthenticationType AuthenticationType { get; set; }
    }
}
