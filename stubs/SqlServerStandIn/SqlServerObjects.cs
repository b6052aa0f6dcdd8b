// Stand-in for Microsoft SQL Server: the logins, databases, files and users that the stand-in answers from.
using System.Collections.Generic;

namespace SqlServerStandIn
{
    /// <summary>A SQL Server login: master.dbo.syslogins, its server roles and fn_my_permissions(NULL, 'SERVER').</summary>
    public sealed class SqlLogin
    {
        public SqlLogin(string name, string password)
        {
            Name = name;
            Password = password;
        }

        public string Name { get; set; }

        public string Password { get; set; }

        /// <summary>Server roles the login is a member of, e.g. sysadmin.</summary>
        public List<string> ServerRoles { get; } = new List<string>();

        /// <summary>Server permissions, e.g. CREATE ANY DATABASE, ALTER ANY LOGIN.</summary>
        public List<string> Permissions { get; } = new List<string>();
    }

    /// <summary>A database: dbo.sysdatabases, its sys.database_files, its users and its extended properties.</summary>
    public sealed class SqlDatabase
    {
        public SqlDatabase(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public List<SqlDatabaseFile> Files { get; } = new List<SqlDatabaseFile>();

        public List<SqlDatabaseUser> Users { get; } = new List<SqlDatabaseUser>();

        /// <summary>Database-level extended properties (sys.fn_listextendedproperty) by name.</summary>
        public Dictionary<string, string> ExtendedProperties { get; } = new Dictionary<string, string>();

        internal SqlDatabaseUser FindUser(string name) => Users.Find(u => string.Equals(u.Name, name, System.StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>A row of sys.database_files; sizes in 8 KB pages.</summary>
    public sealed class SqlDatabaseFile
    {
        public SqlDatabaseFile(string name, byte type, int size, int spaceUsed)
        {
            Name = name;
            Type = type;
            Size = size;
            SpaceUsed = spaceUsed;
        }

        public string Name { get; set; }

        /// <summary>0 rows (data), 1 log.</summary>
        public byte Type { get; set; }

        public int Size { get; set; }

        /// <summary>FILEPROPERTY(name, 'SpaceUsed').</summary>
        public int SpaceUsed { get; set; }
    }

    /// <summary>A database user, named like its login: its database roles and fn_my_permissions(db, 'DATABASE').</summary>
    public sealed class SqlDatabaseUser
    {
        public SqlDatabaseUser(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>Database roles, e.g. db_owner, db_datareader, db_datawriter.</summary>
        public List<string> Roles { get; } = new List<string>();

        /// <summary>Database permissions, e.g. CONTROL.</summary>
        public List<string> Permissions { get; } = new List<string>();
    }
}
