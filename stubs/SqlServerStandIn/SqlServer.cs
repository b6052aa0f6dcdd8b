// Stand-in for Microsoft SQL Server, which can't run here: a plain TDS listener on 127.0.0.1 that lets the
// database connection testers log in and answers their statements from the values a test sets on this object.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace SqlServerStandIn
{
    /// <summary>
    /// A SQL Server stand-in listening on 127.0.0.1 at a free port. A test sets the server's values, the
    /// logins and the databases, then connects with <see cref="DataSource"/> as the server name.
    /// </summary>
    public sealed class SqlServer : IDisposable
    {
        private readonly TcpListener _Listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<TcpClient> _Clients = new List<TcpClient>();

        public SqlServer()
        {
            using (RSA key = RSA.Create(2048))
            {
                CertificateRequest request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                Certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            }

            _Listener.Start();
            Port = ((IPEndPoint)_Listener.LocalEndpoint).Port;
            Task.Run(AcceptAsync);
        }

        public int Port { get; }

        /// <summary>The server name for a connection string: "127.0.0.1,port".</summary>
        public string DataSource => "127.0.0.1," + Port;

        /// <summary>Sent in the login acknowledgement (the client's ServerVersion) and as SERVERPROPERTY('ProductVersion').</summary>
        public Version ProductVersion { get; set; } = new Version(16, 0, 1000, 6);

        /// <summary>SERVERPROPERTY('Edition').</summary>
        public string Edition { get; set; } = "Developer Edition (64-bit)";

        /// <summary>SERVERPROPERTY('EditionID'), e.g. 1804890536 Enterprise, -1534726760 Standard, -1592396055 Express.</summary>
        public int EditionId { get; set; } = -2117995310;

        /// <summary>SERVERPROPERTY('EngineEdition'): 2 Standard, 3 Enterprise, 4 Express, 5 Azure.</summary>
        public int EngineEdition { get; set; } = 3;

        /// <summary>SERVERPROPERTY('MachineName'), 'ComputerNamePhysicalNetBIOS' and 'ServerName'; null for a server whose name is unknown.</summary>
        public string MachineName { get; set; } = Environment.MachineName;

        /// <summary>The LoginMode registry value: 1 Windows authentication only, 2 mixed mode.</summary>
        public int LoginMode { get; set; } = 2;

        public List<SqlLogin> Logins { get; } = new List<SqlLogin>();

        /// <summary>The databases besides master, which always exists.</summary>
        public List<SqlDatabase> Databases { get; } = new List<SqlDatabase>();

        internal X509Certificate2 Certificate { get; }

        internal SqlLogin FindLogin(string name) => Logins.Find(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));

        internal SqlDatabase FindDatabase(string name) => Databases.Find(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));

        internal bool DatabaseExists(string name) => string.Equals(name, "master", StringComparison.OrdinalIgnoreCase) || FindDatabase(name) != null;

        private async Task AcceptAsync()
        {
            while (true)
            {
                TcpClient client;
                try { client = await _Listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }

                lock (_Clients) { _Clients.Add(client); }
                // One thread a connection: a pooled connection waits in a blocking read for its next request.
                new Thread(() =>
                {
                    // A closed or broken connection ends its session.
                    try { new TdsSession(this, client.GetStream()).Run(); }
                    catch (Exception) { }
                    finally { client.Dispose(); }
                }) { IsBackground = true }.Start();
            }
        }

        public void Dispose()
        {
            _Listener.Stop();
            lock (_Clients)
            {
                foreach (TcpClient client in _Clients) { client.Dispose(); }
            }
            Certificate.Dispose();
        }
    }
}
