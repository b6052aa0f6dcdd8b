using System;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security;
using System.Security.Claims;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Threading.Tasks;
using System.Web.Http;
using Brarebex.Properties;
using Brarebex.ServiceModel.Client;
using Brarebex.ServiceModel.Server;
using Xunit;

namespace Security.Tests
{
    [ServiceContract]
    public interface IEchoService
    {
        [OperationContract]
        [FaultContract(typeof(WebServiceInvocationFault))]
        string Echo(string text);
    }

    public class EchoService : IEchoService
    {
        public string Echo(string text)
        {
            switch (text)
            {
                case "pin": throw new FaultException<WebServiceInvocationFault>(new WebServiceInvocationFault(WellknownError.PinNotSupported));
                case "boom": throw new FaultException<WebServiceInvocationFault>(new WebServiceInvocationFault(new InvalidOperationException("boom")));
                default: return "echo: " + text;
            }
        }
    }

    [ServiceContract]
    [RequiredClaim("read", "environment")]
    public interface IClaimsService
    {
        [OperationContract]
        [RequiredClaim("manage", "configuration")]
        bool Manage(string claim);

        [OperationContract]
        bool Read(string claim);

        [OperationContract]
        [AllowAnonymous]
        bool Open(string claim);
    }

    /// <summary>
    /// Each operation answers whether CallbackAuthorizationManager lets a caller with the given
    /// "action resource" claim through to it.
    /// </summary>
    public class ClaimsService : IClaimsService
    {
        public bool Manage(string claim) => CheckAccess(claim);

        public bool Read(string claim) => CheckAccess(claim);

        public bool Open(string claim) => CheckAccess(claim);

        private static bool CheckAccess(string claim)
        {
            var parts = claim.Split(' ');
            var policy = new ClaimsAuthorizationPolicy(new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(parts[0], parts[1]) })));
            var context = OperationContext.Current;
            context.IncomingMessageProperties.Security = new SecurityMessageProperty
            {
                ServiceSecurityContext = new ServiceSecurityContext(new ReadOnlyCollection<IAuthorizationPolicy>(new IAuthorizationPolicy[] { policy }))
            };

            return new CallbackAuthorizationManager((type, identity) => true).CheckAccess(context);
        }
    }

    [Collection("ServiceHost")]
    public class ServiceModelTests
    {
        private static ServiceHost Host<TService, TContract>(out int port)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var host = new ServiceHost(typeof(TService));
            host.AddServiceEndpoint(typeof(TContract), CommonBindings.AnonymousBinding, $"http://127.0.0.1:{port}/EvdaDor/{typeof(TContract).Name.Substring(1)}/None").ConfigureSerializationBehavior();
            host.Open();
            return host;
        }

        [Fact]
        public async Task CallsServiceThroughAnonymousChannel()
        {
            using (Host<EchoService, IEchoService>(out var port))
            {
                var channel = Channel.CreateHttpChannelWitAnonymousAccess("127.0.0.1", port);

                Assert.Equal("echo: hi", channel.Execute<IEchoService, string>(c => c.Echo("hi")));
                Assert.Equal("echo: ho", await channel.ExecuteAsync<IEchoService, string, string>((c, text) => c.Echo(text), "ho"));
            }
        }

        [Fact]
        public void ServiceFaultReachesCallerAsItsMessage()
        {
            using (Host<EchoService, IEchoService>(out var port))
            {
                var channel = Channel.CreateHttpChannelWitAnonymousAccess("127.0.0.1", port);

                var fault = Assert.Throws<FaultException<WebServiceInvocationFault>>(() => channel.Execute<IEchoService, string>(c => c.Echo("pin")));
                Assert.Equal(Resources.Channel_GetErrorTextForFaultException_PinNotSupported, Channel.GetErrorTextForFaultException(fault));

                // Under Mono, aborting the faulted channel disposes its factory's inner factory.
                Channel.InvalidateAllChannelFactories();

                var failed = Assert.Throws<WebServiceCallFailedException>(() => channel.Execute<IEchoService, string>(c => c.Echo("boom")));
                Assert.Equal("Web service call failed. Error: boom", failed.Message);
            }
        }

        [Fact]
        public void AuthorizesOperationsByTheirRequiredClaims()
        {
            var claim = Assert.Single(ClaimsAuthorizationPolicy.CreateClaimSet("configuration", "manage"));
            Assert.Equal(("manage", "configuration"), (claim.ClaimType, (string)claim.Resource));
            Assert.Throws<SecurityException>(() => ClaimsAuthorizationPolicy.CreateClaimSet("nowhere", "manage"));

            using (Host<ClaimsService, IClaimsService>(out var port))
            {
                var channel = Channel.CreateHttpChannelWitAnonymousAccess("127.0.0.1", port);

                Assert.True(channel.Execute<IClaimsService, bool>(c => c.Manage("manage configuration")));
                Assert.False(channel.Execute<IClaimsService, bool>(c => c.Manage("read environment")));
                Assert.True(channel.Execute<IClaimsService, bool>(c => c.Read("read environment")));
                Assert.False(channel.Execute<IClaimsService, bool>(c => c.Read("manage configuration")));
                Assert.True(channel.Execute<IClaimsService, bool>(c => c.Open("read nothing")));
            }
        }

        [Fact]
        public void GZipEncoderWritesGZipAndReadsTheMessageBack()
        {
            var element = CommonBindings.ConfigureBindingForGzip(CommonBindings.AnonymousBinding).Find<GZipMessageEncodingBindingElement>();
            var encoder = element.CreateMessageEncoderFactory().Encoder;
            var buffers = BufferManager.CreateBufferManager(1 << 20, 1 << 16);

            var bytes = encoder.WriteMessage(Message.CreateMessage(encoder.MessageVersion, "urn:echo", "hello"), 1 << 16, buffers);
            Assert.Equal(new byte[] { 0x1F, 0x8B }, bytes.Take(2));

            var message = encoder.ReadMessage(bytes, buffers, encoder.ContentType);
            Assert.Equal("urn:echo", message.Headers.Action);
            Assert.Equal("hello", message.GetBody<string>());
        }

        [Fact]
        public void BuildsBeginEndTwinOfSynchronousContract()
        {
            var builder = new AsyncInterfaceBuilder();
            var twin = builder.Get<IEchoService>();

            Assert.Same(twin, builder.Get<IEchoService>());
            Assert.True(twin.IsInterface);
            Assert.Equal("IEchoService", twin.GetCustomAttribute<ServiceContractAttribute>().Name);

            var begin = twin.GetMethod("BeginEcho");
            Assert.Equal(new[] { typeof(string), typeof(AsyncCallback), typeof(object) }, begin.GetParameters().Select(p => p.ParameterType));
            Assert.Equal(typeof(IAsyncResult), begin.ReturnType);
            Assert.True(begin.GetCustomAttribute<OperationContractAttribute>().AsyncPattern);
            Assert.Single(begin.GetCustomAttributes<FaultContractAttribute>());
            Assert.Equal(typeof(string), twin.GetMethod("EndEcho").ReturnType);
            Assert.Throws<InvalidOperationException>(() => builder.Get<EchoService>());
        }
    }
}
