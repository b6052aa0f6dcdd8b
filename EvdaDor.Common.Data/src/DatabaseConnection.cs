/*
 * Serializable server, instance and database names combined with the inherited username and
 * password.
 */
using System;

namespace EvdaDor.Common.Data
{
    [Serializable]
    public class DatabaseConnection : Authentication
    {
        public string ServerName { get; set; }

        public string InstanceName { get; set; }

        public string DatabaseName { get; set; }
    }
}
