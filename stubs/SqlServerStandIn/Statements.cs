// Stand-in for Microsoft SQL Server: recognises the statements that the database connection testers send
// (no SQL engine) and answers each from the stand-in's values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>
    /// Matches each statement, with its whitespace collapsed, against fixed patterns in turn and
    /// builds a ResultSet from the SqlServer's values. USE changes the session's database and
    /// returns null, and errors throw StatementException with a SQL Server error number.
    /// </summary>
    internal static class Statements
    {
        /// <summary>An argument: a parameter, a string literal or NULL.</summary>
        private const string Arg = @"(@\w+|N?'[^']*'|null)";
        private static readonly Regex Call = new Regex(@"(SERVERPROPERTY|IS_ROLEMEMBER) ?\( ?N?'([^']*)' ?\)", RegexOptions.IgnoreCase);

        public static ResultSet Run(TdsSession session, string sql, IDictionary<string, object> parameters)
        {
            SqlServer server = session.Server;
            // A session in master, or in a database not in Databases, gets null here, so file,
            // user and role queries then answer empty or zero, unlike SQL Server, where master has
            // files and users.
            SqlDatabase database = server.FindDatabase(session.Database);
            sql = Regex.Replace(sql, @"\s+", " ").Trim().TrimEnd(';').Trim();

            string Value(Group arg)
            {
                if (arg.Value.StartsWith("@"))
                {
                    // A parameter whose value is not a string reads as null here, where SQL Server
                    // would use the value itself.
                    return parameters.TryGetValue(arg.Value, out object value) ? value as string : throw new StatementException(137, $"Must declare the scalar variable \"{arg.Value}\".");
                }
                return arg.Value.Equals("null", StringComparison.OrdinalIgnoreCase) ? null : arg.Value.Substring(arg.Value.IndexOf('\'') + 1).TrimEnd('\'');
            }

            Match m;
            if ((m = Match(sql, @"^use \[?([^\]]+)\]?$")).Success)
            {
                string name = m.Groups[1].Value;
                session.Database = server.DatabaseExists(name) ? name : throw new StatementException(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
                return null;
            }

            if ((m = Match(sql, @"^SELECT permission_name FROM fn_my_permissions ?\(" + Arg + ", ?" + Arg + @"\)$")).Success)
            {
                IEnumerable<string> permissions = string.Equals(Value(m.Groups[2]), "SERVER", StringComparison.OrdinalIgnoreCase)
                    ? session.Login.Permissions
                    : server.FindDatabase(Value(m.Groups[1]) ?? session.Database)?.FindUser(session.Login.Name)?.Permissions;
                return Rows(new ResultSet(("permission_name", typeof(string))), permissions);
            }

            if (Match(sql, @"^EXEC xp_instance_regread N?'HKEY_LOCAL_MACHINE', ?N?'Software\\Microsoft\\MSSQLServer\\MSSQLServer', ?N?'LoginMode'$").Success)
            {
                return new ResultSet(("Value", typeof(string)), ("Data", typeof(int))).Add("LoginMode", server.LoginMode);
            }

            if ((m = Match(sql, @"^SELECT COUNT\(name\) FROM dbo\.sysdatabases WHERE name = " + Arg + "$")).Success)
            {
                return Count(server.DatabaseExists(Value(m.Groups[1])) ? 1 : 0);
            }

            if ((m = Match(sql, @"^select count\(\*\) from master\.dbo\.syslogins where name = " + Arg + "$")).Success)
            {
                return Count(server.FindLogin(Value(m.Groups[1])) == null ? 0 : 1);
            }

            if ((m = Match(sql, @"^SELECT COUNT\(\*\) FROM master\.sys\.server_role_members rm INNER JOIN master\.sys\.server_principals r ON r\.principal_id = rm\.role_principal_id AND r\.type = 'R' INNER JOIN master\.sys\.server_principals m ON m\.principal_id = rm\.member_principal_id WHERE m\.name = " + Arg + "$")).Success)
            {
                return Count(server.FindLogin(Value(m.Groups[1]))?.ServerRoles.Count ?? 0);
            }

            if ((m = Match(sql, @"^select COUNT\(\*\) from \[sys\]\.\[database_role_members\] drm inner join \[sys\]\.\[database_principals\] rp on rp\.principal_id = drm\.role_principal_id inner join \[sys\]\.\[database_principals\] dp on dp\.principal_id = drm\.member_principal_id where dp\.name = " + Arg + @" and rp\.name not in \(([^)]*)\)$")).Success)
            {
                string[] excluded = m.Groups[2].Value.Split(',').Select(r => r.Trim().Trim('\'')).ToArray();
                return Count(database?.FindUser(Value(m.Groups[1]))?.Roles.Count(r => !excluded.Contains(r, StringComparer.OrdinalIgnoreCase)) ?? 0);
            }

            if (Match(sql, @"^SELECT CONVERT\(INT, A\.SIZE / 128\.0 - \(\(SIZE / 128\.0\) - CAST\(FILEPROPERTY\(A\.NAME, 'SPACEUSED'\) AS INT\) / 128\.0\)\) FROM sys\.database_files A WHERE A\.TYPE_DESC NOT LIKE 'LOG'$").Success)
            {
                ResultSet result = new ResultSet(("", typeof(int)));
                foreach (SqlDatabaseFile file in database?.Files.Where(f => f.Type != 1) ?? Enumerable.Empty<SqlDatabaseFile>())
                {
                    result.Add((int)(file.Size / 128m - (file.Size / 128m - file.SpaceUsed / 128m)));
                }
                return result;
            }

            if (Match(sql, @"^SELECT Type, Size, FILEPROPERTY\(name, 'SpaceUsed'\) AS SpaceUsed FROM sys\.database_files$").Success)
            {
                ResultSet result = new ResultSet(("Type", typeof(byte)), ("Size", typeof(int)), ("SpaceUsed", typeof(int)));
                foreach (SqlDatabaseFile file in database?.Files ?? Enumerable.Empty<SqlDatabaseFile>())
                {
                    result.Add(file.Type, file.Size, file.SpaceUsed);
                }
                return result;
            }

            if ((m = Match(sql, @"^SELECT value FROM sys\.fn_listextendedproperty ?\(" + Arg + @", null, null, null, null, null, default\)$")).Success)
            {
                string value = null;
                database?.ExtendedProperties.TryGetValue(Value(m.Groups[1]) ?? "", out value);
                return Rows(new ResultSet(("value", typeof(string))), value == null ? null : new[] { value });
            }

            if ((m = Match(sql, @"^SELECT (?!.* FROM )(.+)$")).Success && Select(session, m.Groups[1].Value) is ResultSet selected)
            {
                return selected;
            }

            // A statement that no pattern above matches fails with error 50000, where SQL Server
            // would run it.
            throw new StatementException(50000, "The SQL Server stand-in does not recognise this statement: " + sql);
        }

        /// <summary>A SELECT of SERVERPROPERTY and IS_ROLEMEMBER calls, each item the first non-null call in it (as COALESCE and CAST give).</summary>
        private static ResultSet Select(TdsSession session, string list)
        {
            List<(string, Type)> columns = new List<(string, Type)>();
            List<object> row = new List<object>();
            foreach (string item in SplitItems(list))
            {
                MatchCollection calls = Call.Matches(item);
                if (calls.Count == 0)
                {
                    return null;
                }

                object value = null;
                Type type = null;
                // Whatever surrounds the calls in an item is ignored and the item takes the first
                // non-null call, whereas SQL Server evaluates the whole expression, such as a
                // literal fallback in ISNULL.
                foreach (Match call in calls)
                {
                    (object v, Type t) = Evaluate(session, call.Groups[1].Value, call.Groups[2].Value);
                    type ??= t;
                    value ??= v;
                }
                // Columns stay unnamed even when the item has an AS alias, which SQL Server would
                // use as the column name.
                columns.Add(("", type));
                row.Add(value);
            }

            return new ResultSet(columns.ToArray()).Add(row.ToArray());
        }

        private static (object, Type) Evaluate(TdsSession session, string function, string argument)
        {
            SqlServer server = session.Server;
            if (function.Equals("IS_ROLEMEMBER", StringComparison.OrdinalIgnoreCase))
            {
                List<string> roles = server.FindDatabase(session.Database)?.FindUser(session.Login.Name)?.Roles;
                return (roles != null && roles.Contains(argument, StringComparer.OrdinalIgnoreCase) ? 1 : 0, typeof(int));
            }

            switch (argument.ToLowerInvariant())
            {
                case "productversion": return (server.ProductVersion.ToString(), typeof(string));
                case "edition": return (server.Edition, typeof(string));
                case "editionid": return (server.EditionId, typeof(int));
                case "engineedition": return (server.EngineEdition, typeof(int));
                case "machinename":
                case "computernamephysicalnetbios":
                case "servername": return (server.MachineName, typeof(string));
                default: return (null, typeof(string));
            }
        }

        /// <summary>Splits a select list at the commas outside parentheses and quotes.</summary>
        private static IEnumerable<string> SplitItems(string list)
        {
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < list.Length; i++)
            {
                char c = list[i];
                if (c == '\'') { quoted = !quoted; }
                else if (!quoted && c == '(') { depth++; }
                else if (!quoted && c == ')') { depth--; }
                else if (!quoted && depth == 0 && c == ',')
                {
                    yield return list.Substring(start, i - start);
                    start = i + 1;
                }
            }
            yield return list.Substring(start);
        }

        private static Match Match(string sql, string pattern) => Regex.Match(sql, pattern, RegexOptions.IgnoreCase);

        private static ResultSet Count(int count) => new ResultSet(("", typeof(int))).Add(count);

        private static ResultSet Rows(ResultSet result, IEnumerable<string> values)
        {
            foreach (string value in values ?? Enumerable.Empty<string>())
            {
                result.Add(value);
            }
            return result;
        }
    }

    internal sealed class ResultSet
    {
        public ResultSet(params (string Name, Type Type)[] columns)
        {
            Columns = columns;
        }

        public (string Name, Type Type)[] Columns { get; }

        public List<object[]> Rows { get; } = new List<object[]>();

        public ResultSet Add(params object[] row)
        {
            Rows.Add(row);
            return this;
        }
    }

    /// <summary>A statement that SQL Server answers with an error.</summary>
    internal sealed class StatementException : Exception
    {
        public StatementException(int number, string message) : base(message)
        {
            Number = number;
        }

        public int Number { get; }
    }
}
