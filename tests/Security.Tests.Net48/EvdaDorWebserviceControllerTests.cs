using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using Brarebex.EvdaDor.Security.X509Certificates;
using Brarebex.EvdaDor.WebServices;
using Brarebex.ServiceModel.Client;
using Brarebex.ServiceModel.Server;
using Xunit;

namespace Security.Tests
{
    [ServiceContract]
    public interface IControllerService
    {
        [OperationContract]
        [FaultContract(typeof(WebServiceInvocationFault))]
        string GetValue(bool failWithMissingKey);
    }

    public class ControllerService : WebserviceController, IControllerService
    {
        internal const string Certificate = "MIIBfDCCASGgAwIBAgIUJ2kQ5/HTtAcivaNbbIZOcHx64qYwCgYIKoZIzj0EAwIwEzERMA8GA1UEAwwIT3BlcmF0b3IwHhcNMjYxMjEzMTcxNjEwWhcNMzYxMjEwMTcxNjEwWjATMREwDwYDVQQDDAhPcGVyYXRvcjBZMBMGByqGSM49AgEGCCqGSM49AwEHA0IABJzP2R6JCIPyCjJViUFSt511XekkwCYe8xK4cNiGoxPtYtyToKF5d16KtQpyGj371W2LF3oGQDZIuE+HcAUOt+ijUzBRMB0GA1UdDgQWBBSteCU7wK6PO2J6ft5oiMcQStiPjjAfBgNVHSMEGDAWgBSteCU7wK6PO2J6ft5oiMcQStiPjjAPBgNVHRMBAf8EBTADAQH/MAoGCCqGSM49BAMCA0kAMEYCIQDJSuJBtPxsVAsi87GWTxMW6njxilXXN++/jYnOUYjj0QIhAJaYGFavJ+iBjYD8HmzJcS+Cz0UtcsmLDumtdfQoCc0Z";

        public ControllerService() : base(new Lazy<IAuditLog>(() => throw new InvalidOperationException("An anonymous call is not audited.")), new InfiniTec.Diagnostics.Trace())
        {
        }

        public string GetValue(bool failWithMissingKey) => Execute(() =>
            failWithMissingKey ? throw new KeysetNotFoundException(new X509Certificate2(Convert.FromBase64String(Certificate))) : "value");
    }

    // Mono opens service hosts through shared tables that are not thread-safe, so the hosting tests run one after another.
    [Collection("ServiceHost")]
    public class EvdaDorWebserviceControllerTests
    {
        [Fact]
        public void ControllerReturnsValuesAndTurnsKnownExceptionsIntoFaults()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (var host = new ServiceHost(typeof(ControllerService)))
            {
                host.AddServiceEndpoint(typeof(IControllerService), CommonBindings.AnonymousBinding, $"http://127.0.0.1:{port}/EvdaDor/ControllerService/None").ConfigureSerializationBehavior();
                host.Open();
                var channel = Channel.CreateHttpChannelWitAnonymousAccess("127.0.0.1", port);

                Assert.Equal("value", channel.Execute<IControllerService, string>(c => c.GetValue(false)));

                var fault = Assert.Throws<FaultException<WebServiceInvocationFault>>(() => channel.Execute<IControllerService, string>(c => c.GetValue(true)));
                Assert.Equal(WellknownError.PrivateKeyNotFound, fault.Detail.Error);
                Assert.Equal(Convert.FromBase64String(ControllerService.Certificate), fault.Detail.AffectedCertificate);
            }
        }
    }
}
