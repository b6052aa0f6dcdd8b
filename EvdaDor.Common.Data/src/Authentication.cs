/*
 * Serializable username and password pair, filled through the constructor or its settable
 * properties.
 */
using System;

namespace EvdaDor.Common.Data
{
    [Serializable]
    public class Authentication
    {
        public Authentication(string username, string password)
        {
            Username = username;
            Password = password;
        }

        /// <summary>
        /// Leaves both credentials null until they are set.
        /// </summary>
        public Authentication()
        {
        }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}
