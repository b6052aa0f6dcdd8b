using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Brarebex.EvdaDor.Licensing;
using Brarebex.EvdaDor.Setup.Settings;
using Brarebex.EvdaDor.Setup.UI.Settings;
using WixToolset.BootstrapperApplicationApi;
using Xunit;

namespace Security.Tests
{
    // Mono cannot load 004's Bootstrapper or any other IBootstrapper (its Apply takes a WPF Window), nor 003's
    // view models (002's base holds a DialogBase field), so the installation type from detection, the
    // prerequisites and the planning don't run here; the services they rest on do.
    public class SetupTests
    {
        [Fact]
        public void GatewayRoleConfigGivesServerDatabaseAndCredential()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            File.WriteAllText(file, "<configuration><connectionStrings>" +
                                    "<add name=\"EvdaDor\" connectionString=\"Data Source=sql01;Initial Catalog=EvdaDorGatewayRole;User ID=u;Password=p\" />" +
                                    "<add name=\"Database\" connectionString=\"Data Source=sql02\\inst;Initial Catalog=EvdaDorIntranetRole;Integrated Security=True\" />" +
                                    "</connectionStrings></configuration>");
            try
            {
                // The service's constructor needs an IBootstrapper, so the service is made without it and reads
                // the file as its constructor reads Gateway Role.config and Intranet Role.config.
                var service = (ExistingInstallationService)FormatterServices.GetUninitializedObject(typeof(ExistingInstallationService));
                typeof(ExistingInstallationService).GetField("_Logger", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, new NoLog());
                var read = typeof(ExistingInstallationService).GetMethod("GetExistingDatabaseConfiguration", BindingFlags.NonPublic | BindingFlags.Instance);

                var gatewayRole = (ExistingDatabaseConfiguration)read.Invoke(service, new object[] { file, "EvdaDor" });
                Assert.Equal("sql01", gatewayRole.SqlServerName);
                Assert.Equal("EvdaDorGatewayRole", gatewayRole.DatabaseName);
                Assert.Equal("u", gatewayRole.RuntimeUser.Username);
                Assert.Equal("p", gatewayRole.RuntimeUser.Password);

                var intranetRole = (ExistingDatabaseConfiguration)read.Invoke(service, new object[] { file, "Database" });
                Assert.Equal("sql02\\inst", intranetRole.SqlServerName);
                Assert.Same(Brarebex.EvdaDor.Setup.UI.DatabaseUser.Credential.IntegratedAuthentication, intranetRole.RuntimeUser);

                Assert.Null(read.Invoke(service, new object[] { file, "Missing" }));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void LicenceGivesTheEndOfTheServiceContractAndIsRefusedWithoutIt()
        {
            var licence = new Licence("<Licence><Customer>c</Customer><ServiceContractExpiresOn>2024-12-31</ServiceContractExpiresOn></Licence>");

            Assert.Equal(new DateTime(2024, 12, 31), licence.ServiceContractExpiresOn);
            Assert.Throws<InvalidDataException>(() => new Licence("<Licence><Customer>c</Customer></Licence>"));
        }

        [Fact]
        public void MessagesOfTheInstallerPackagesReachTheSetupOneConnectionAfterTheOther()
        {
            using var handler = new RemoteInstallerMessageHandler(new NoLog());
            var received = new List<RemoteInstallerMessage>();
            var third = new ManualResetEventSlim();
            handler.NewMessage += (_, message) =>
            {
                received.Add(message);
                if (received.Count == 3)
                {
                    third.Set();
                }
            };

            Send(handler.Id, ("SQLDATABASEUPDATE", "Updating", "GatewayRole;1;3"), ("SQLDATABASEUPDATECOMPLETED", "Updated", "GatewayRole"));
            Send(handler.Id, ("USER_SIGNOUT_REQUIRED", "Sign out", string.Empty));

            Assert.True(third.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { "SQLDATABASEUPDATE", "SQLDATABASEUPDATECOMPLETED", "USER_SIGNOUT_REQUIRED" }, received.ConvertAll(e => e.Action));
            Assert.Equal("GatewayRole;1;3", received[0].ActionDataFormat);
        }

        [Fact]
        public void BundleDataGivesThePackagesDisplayNameAndVitality()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(file, "<BootstrapperApplicationData>" +
                                    "<WixPackageProperties Package=\"GatewayRole\" DisplayName=\"Gateway role\" PackageType=\"Msi\" Version=\"16.0.1\" Vital=\"yes\" />" +
                                    "<WixPackageProperties Package=\"VC_REDIST_X64\" DisplayName=\"Runtime\" PackageType=\"Exe\" Vital=\"no\" />" +
                                    "</BootstrapperApplicationData>");
            try
            {
                var metadata = new BootstrapperMetadata(new Engine(new EvdaDorBootstrapper(), "WixBundleName=EvdaDor"), file);

                Assert.Equal("EvdaDor", metadata.Name);
                var gatewayRole = metadata.GetPackageOrDefault("GatewayRole").Value;
                Assert.Equal(("Gateway role", PackageType.Msi, new Version(16, 0, 1), true), (gatewayRole.DisplayName, gatewayRole.Type, gatewayRole.Version, gatewayRole.IsVital));
                Assert.False(metadata.GetPackageOrDefault("VC_REDIST_X64").Value.IsVital);
                Assert.Null(metadata.GetPackageOrDefault("Unknown"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static void Send(Guid pipe, params (string Action, string Description, string ActionData)[] messages)
        {
            using var client = new NamedPipeClientStream(".", pipe.ToString(), PipeDirection.Out);
            client.Connect(10000);
            using var writer = new BinaryWriter(client);
            foreach (var (action, description, actionData) in messages)
            {
                writer.Write(action);
                writer.Write(description);
                writer.Write(actionData);
            }
        }

        private sealed class NoLog : ILogger
        {
            public void Log(string message, string caller = null)
            {
            }
        }
    }
}
