/*
 * Builds a list of SQL Server instance names. Local instances come first, taken from the
 * registry's InstalledInstances value and mapped to (local) names. An ODBC browse connect through
 * the SQL Server driver then appends further server names not already listed. Any ODBC setup
 * failure returns what has been collected so far, and in that case the list is left unsorted.
 * Native handles are wrapped in safe handles that are freed when their using blocks end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using Microsoft.Win32.SafeHandles;

namespace Brarebex.EvdaDor.Setup.Settings
{
    internal static class SqlEnumerator
    {
        public static IReadOnlyCollection<string> EnumerateSqlInstances()
        {
            // Receives the output length reported by the driver; it is not read afterwards.
            short bufferLength = 0;
            var servers = new List<string>();

            string[] registryInstances = RegistryReader.ReadStringArrayKey(@"SOFTWARE\Microsoft\Microsoft SQL Server", "InstalledInstances");
            if (registryInstances != null)
            {
                foreach (var instance in registryInstances)
                {
                    // MSSQLSERVER is the default instance and is addressed without a suffix; a
                    // named instance such as SQLEXPRESS becomes (local)\SQLEXPRESS.
                    if (instance == "MSSQLSERVER")
                    {
                        servers.Add("(local)");
                    }
                    else
                    {
                        servers.Add("(local)\\" + instance);
                    }
                }
            }

            // Allocate ODBC environment handle.
            var result = SafeNativeMethods.SqlAllocHandle(OdbcHandleType.Environment, EnvironmentOdbcSafeHandle.Zero, out EnvironmentOdbcSafeHandle environmentHandle);

            // On this and the other early returns, the registry names come back in registry order,
            // unsorted.
            if (result != OdbcResult.Success && result != OdbcResult.SuccessWithInfo)
            {
                return servers;
            }

            // Disposing frees the handle via SqlFreeHandle. The connection's using block is nested
            // inside, so the connection is freed before its environment.
            using (environmentHandle)
            {
                // Set the ODBC version environment attribute.
                result = SafeNativeMethods.SqlSetEnvAttr(environmentHandle, 200, new IntPtr(3), 0);

                if (result != OdbcResult.Success && result != OdbcResult.SuccessWithInfo)
                {
                    Trace.WriteLine("Could not get environment handle. Error: " + result.ToString());
                    return servers;
                }

                Trace.WriteLine("Got environment handle.");

                // Allocate ODBC connection handle and connect.
                result = SafeNativeMethods.SqlAllocHandle(OdbcHandleType.Connection, environmentHandle, out ConnectionOdbcSafeHandle connectionHandle);
                if (result != OdbcResult.Success && result != OdbcResult.SuccessWithInfo)
                {
                    Trace.WriteLine("Could not get connection handle. Error: " + result.ToString());
                    return servers;
                }

                Trace.WriteLine("Got connection handle.");

                using (connectionHandle)
                {
                    var connectionString = new StringBuilder(8192);
                    // The output buffer capacity of 8192 characters matches the maximum length
                    // passed to the driver.
                    result = SafeNativeMethods.SqlBrowseConnect(connectionHandle, new StringBuilder("Driver={SQL Server}"), -3, connectionString, 4096 * 2, ref bufferLength);
                    // Only the browse result string is needed, so the connection is closed
                    // straight away.
                    SafeNativeMethods.SqlDisconnect(connectionHandle);
                    Trace.WriteLine("SqlBrowseConnect() return code: " + result.ToString());

                    // SQLBrowseConnect returns OdbcResult.NeedData if the connection was successful.
                    if (result == OdbcResult.NeedData)
                    {
                        var returnString = connectionString.ToString();
                        Trace.WriteLine("SqlBrowseConnect() return string: " + returnString);

                        // The server list is the content of the first brace pair. For example,
                        // "Server={A,B\SQL}" yields A and B\SQL. Without a "{", startPosition is
                        // 0, and a "}" before the "{" fails the second test, so both cases skip
                        // parsing.
                        var startPosition = returnString.IndexOf("{", StringComparison.Ordinal) + 1;
                        var endPosition = returnString.IndexOf("}", StringComparison.Ordinal);

                        if (startPosition > 0 && endPosition >= startPosition)
                        {
                            // The filter runs lazily while items are added, so repeats within the
                            // browsed list are dropped as well as names already taken from the
                            // registry; the comparison is exact and case-sensitive.
                            foreach (var name in returnString.Substring(startPosition, endPosition - startPosition).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Where(name => !servers.Contains(name)))
                            {
                                servers.Add(name);
                            }
                        }
                    }
                    else
                    {
                        Trace.WriteLine("SqlBrowseConnect() failed. Error: " + result.ToString());
                    }

                    // Sorted with the default string comparer, so registry and browsed names end
                    // up interleaved.
                    servers.Sort();
                    return servers;
                }
            }
        }

        /// <summary>
        /// Only the return codes this class tests for; any other value is treated as failure.
        /// </summary>
        private enum OdbcResult : short
        {
            Success = 0,
            SuccessWithInfo = 1,
            NeedData = 99
        }

        private enum OdbcHandleType : short
        {
            None = 0,
            Environment = 1,
            Connection = 2
        }

        /// <summary>
        /// Zero is an unallocated handle passed as the parent when allocating the environment,
        /// which has none.
        /// </summary>
        private class EnvironmentOdbcSafeHandle : GenericOdbcSafeHandle
        {
            public static readonly EnvironmentOdbcSafeHandle Zero = new();

            protected override OdbcHandleType HandleType => OdbcHandleType.Environment;
        }

        private class ConnectionOdbcSafeHandle : GenericOdbcSafeHandle
        {
            protected override OdbcHandleType HandleType => OdbcHandleType.Connection;
        }

        /// <summary>
        /// ReleaseHandle runs only for a valid handle (neither 0 nor -1) and frees it with the
        /// subclass's handle type. The base type None reports success without a native call.
        /// </summary>
        private class GenericOdbcSafeHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            protected virtual OdbcHandleType HandleType => OdbcHandleType.None;

            protected GenericOdbcSafeHandle() : base(true)
            {
            }

            protected override bool ReleaseHandle()
            {
                return HandleType == OdbcHandleType.None || SafeNativeMethods.SqlFreeHandle(HandleType, handle) == OdbcResult.Success;
            }
        }

        private static class SafeNativeMethods
        {
            /// <summary>
            /// Two overloads of the same entry point let the marshaller create the correct
            /// safe-handle subclass for the out parameter.
            /// </summary>
            [DllImport("odbc32.dll", EntryPoint = "SQLAllocHandle")]
            public static extern OdbcResult SqlAllocHandle(OdbcHandleType type, GenericOdbcSafeHandle inputHandle, out ConnectionOdbcSafeHandle outputHandlePtr);

            [DllImport("odbc32.dll", EntryPoint = "SQLAllocHandle")]
            public static extern OdbcResult SqlAllocHandle(OdbcHandleType type, GenericOdbcSafeHandle inputHandle, out EnvironmentOdbcSafeHandle outputHandlePtr);

            [DllImport("odbc32.dll", EntryPoint = "SQLSetEnvAttr")]
            public static extern OdbcResult SqlSetEnvAttr(EnvironmentOdbcSafeHandle environmentHandle, int attribute, IntPtr value, int stringLength);

            [DllImport("odbc32.dll", EntryPoint = "SQLBrowseConnect")]
            public static extern OdbcResult SqlBrowseConnect(ConnectionOdbcSafeHandle hdbc, StringBuilder szConnStrIn, short cbConnStrIn, StringBuilder szConnStrOut, short cbConnStrOutMax, ref short pcbConnStrOut);

            [DllImport("odbc32.dll", EntryPoint = "SQLDisconnect")]
            public static extern OdbcResult SqlDisconnect(ConnectionOdbcSafeHandle connectionHandle);

            [DllImport("odbc32.dll", EntryPoint = "SQLFreeHandle")]
            public static extern OdbcResult SqlFreeHandle(OdbcHandleType handleType, IntPtr handle);
        }
    }
}
