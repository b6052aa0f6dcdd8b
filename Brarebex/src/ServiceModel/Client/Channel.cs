namespace Brarebex.ServiceModel.Client
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net;
    using System.Net.Security;
    using System.Reflection;
    using System.Security.Authentication;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Security;
    using System.Threading.Tasks;
    using InfiniTec;
    using Brarebex.Net;
    using Brarebex.Properties;
    using Brarebex.Security;
    using Brarebex.ServiceModel.Client;
    using Brarebex.ServiceModel.Server;
    using X509Certificate = System.Security.Cryptography.X509Certificates.X509Certificate;

    using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;
    using X509CertificateValidator = System.IdentityModel.Selectors.X509CertificateValidator;
    using System.Text;

    /// <summary>
    /// This class serves as a communications layer between the client and the server role.
    /// </summary>
    public sealed class Channel : IChannel
    {
        /// <summary>
        /// Occurs when the server certificate is invalid.
        /// </summary>
        public event EventHandler<ServiceCertificateErrorEventArgs> ServiceCertificateInvalid;

        /// <summary>
        /// Occurs when the server certificate is ok during certificate validation.
        /// </summary>
        public event EventHandler ServiceCertificateIsOk;

        private readonly ISslPolicyValidationService _SslPolicyValidationService;

        private const int MaxMessageSizeInBytes = 20971520; // 20 * 1024^2

        /// <summary>
        /// Cache of channel factory instances.
        /// </summary>
        private static readonly Dictionary<string, ChannelFactory> _CachedFactories = new Dictionary<string, ChannelFactory>();

        /// <summary>
        /// Lock for manipulation of channel factory cache.
        /// </summary>
        private static readonly object _CachedFactoryLock = new object();

        /// <summary>
        /// Base address for the service.
        /// </summary>
        private readonly string _BaseAddress;

        /// <summary>
        /// Channel type for this connection.
        /// </summary>
        private readonly ChannelType _ChannelType;

        /// <summary>
        /// Subject distinguished name of the client certificate.
        /// </summary>        
        private readonly string _ClientCertificateName;

        /// <summary>
        /// Method invoked for credential resolution when needed.
        /// </summary>
        private readonly Func<bool, int?, Task<TokenizedCredential>> _ResolveCredentialAsync;

        private readonly string _ExpectedServerCertificateThumbprint;
        
        private readonly ChannelTarget _ChannelTarget;

        static Channel()
        {
            ExceptionExtension.RegisterExceptionFormatter<FaultException<WebServiceInvocationFault>>(FormatFaultException);
        }

        private static void FormatFaultException(FaultException<WebServiceInvocationFault> ex, StringBuilder sb)
        {
            sb.AppendLineFormat("Error code: {0}", ex.Detail.Error);
            sb.AppendLineFormat("Message: {0}", ex.Detail.Message);
            sb.AppendLineFormat("Server stack trace: {0}", ex.Detail.FormattedException);
        }

        private string ValidationCallback(X509Certificate2 certificate, bool validateChain)
        {
            string validationResult;
            if (certificate == null)
            {
                validationResult = "No remote certificate was presented.";
            }
            else if (!certificate.Thumbprint.Equals(_ExpectedServerCertificateThumbprint, StringComparison.OrdinalIgnoreCase))
            {
                ServiceCertificateErrorEventArgs e = new ServiceCertificateErrorEventArgs(certificate, false, null);
                
                ServiceCertificateInvalid.Raise(this, e);

                validationResult = e.ValidationResult;
            }
            else if (validateChain)
            {
                X509Chain chain = new X509Chain(true);
                if (chain.Build(certificate) || chain.ChainStatus.All(e => e.Status == X509ChainStatusFlags.RevocationStatusUnknown))
                {
                    ServiceCertificateIsOk.Raise(this);
                    validationResult = null;
                }
                else
                {
                    ServiceCertificateErrorEventArgs e = new ServiceCertificateErrorEventArgs(certificate, true, chain);
                    
                    ServiceCertificateInvalid.Raise(this, e);

                    validationResult = e.ValidationResult;
                }
            }
            else
            {
                validationResult = null;
            }

            WasCertificateValidationSuccessful = validationResult == null;

            return validationResult;
        }

        /// <summary>
        /// Callback for SSL certificate.
        /// </summary>
        private bool? ServerCertificateValidationCallback(Uri url, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors errors)
        {
            DiscoveredServerCertificate = new X509Certificate2(certificate.GetRawCertData());
            _CertificateCache[url.Host] = DiscoveredServerCertificate;
            CertificatePolicyErrors = errors;

            return null;
        }

        /// <summary>
        /// Policy errors during validation of SSL certificate.
        /// </summary>
        public SslPolicyErrors? CertificatePolicyErrors { get; private set; }

        /// <summary>
        /// Server certificate found at the target url.
        /// </summary>
        public X509Certificate2 DiscoveredServerCertificate { get; private set; }

        public bool WasCertificateValidationSuccessful { get; private set; }

        /// <summary>
        /// Gets the error text for the given fault exception.
        /// </summary>
        public static string GetErrorTextForFaultException(FaultException<WebServiceInvocationFault> faultException)
        {
            switch (faultException.Detail.Error)
            {
                case WellknownError.CertificatePasswordIncorrect:
                    return Resources.Channel_GetErrorTextForFaultException_CertificatePasswordIncorrect;
                case WellknownError.DnsResolutionFailed:
                    return string.Format(Resources.Channel_GetErrorTextForFaultException_DnsResolutionFailed, faultException.Detail.DnsErrorcode);
                case WellknownError.GatewayRoleNotAccessible:
                    return Resources.Channel_GetErrorTextForFaultException_GatewayRoleNotAccessible;
                case WellknownError.InvalidCertificateForEnrollmentProvider:
                    return Resources.Channel_GetErrorTextForFaultException_InvalidCertificateForEnrollmentProvider;
                case WellknownError.PinNotSupported:
                    return Resources.Channel_GetErrorTextForFaultException_PinNotSupported;
                case WellknownError.PrivateKeyNotFound:
                    return Resources.Channel_GetErrorTextForFaultException_PrivateKeyNotFound;
                case WellknownError.SmartcardMissing:
                    return Resources.Channel_GetErrorTextForFaultException_SmartcardMissing;
                case WellknownError.SmartcardPinIncorrect:
                    return Resources.Channel_GetErrorTextForFaultException_SmartcardPinIncorrect;
                default:
                    return faultException.Detail.Message;
            }
        }

        /// <summary>
        /// Cache of discovered server certificates.
        /// </summary>
        private static readonly ConcurrentDictionary<string, X509Certificate2> _CertificateCache = new ConcurrentDictionary<string, X509Certificate2>();

        private static readonly AsyncInterfaceBuilder _AsyncInterfaceBuilder = new AsyncInterfaceBuilder();

        /// <summary>
        /// Initializes a new instance of the <see cref="Channel"/> class.
        /// </summary>
        /// <param name="channelType">The type of this channel .</param>
        /// <param name="serverAddress">The servers address.</param>
        /// <param name="serverPort">The servers port.</param>
        /// <param name="clientCertificateName">Name of the client certificate.</param>
        /// <param name="expectedServerCertificateThumbprint">Thumbprint of the expected servers certificate.</param>
        /// <param name="credentialResolver">The method that resolves credentials of necessary for client authentication.</param>
        private Channel(ChannelType channelType, string serverAddress, int serverPort, string clientCertificateName, string expectedServerCertificateThumbprint, Func<string, bool, int?, Task<TokenizedCredential>> credentialResolver)
        {
            if (credentialResolver == null) throw new ArgumentNullException(nameof(credentialResolver));

            _ChannelType = channelType;
            _ClientCertificateName = clientCertificateName;
            _ExpectedServerCertificateThumbprint = expectedServerCertificateThumbprint;
            _ResolveCredentialAsync = (passwordIsInvalid, token) => credentialResolver(serverAddress, passwordIsInvalid, token);
            _ChannelTarget = ChannelTarget.ServiceRole;

            if (_ChannelType == ChannelType.Undefined)
                throw new ArgumentOutOfRangeException(nameof(channelType));

            if (channelType != ChannelType.SharedMemory)
            {
                if (serverAddress.IsNullOrEmpty() || serverPort < 1 || serverPort > 65535)
                {
                    throw new InvalidOperationException("'serverAddress' has to be non empty and 'serverPort' has to be within 1 to 65535 to create a channel other than 'SharedMemory'");
                }
            }

            _BaseAddress = string.Format("http://{0}:{1}/EvdaDor/", serverAddress, serverPort);
            if (Uri.TryCreate(_BaseAddress, UriKind.Absolute, out var absoluteUri))
            {
                UpdateServiceCertificate(absoluteUri);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Channel" /> class.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <param name="credentialResolver">The credential resolver.</param>
        /// <param name="sslPolicyValidationService">The SSL policy validation service.</param>
        /// <param name="channelType">The type of this channel .</param>
        private Channel(Uri url, Func<string, bool, int?, Task<TokenizedCredential>> credentialResolver, ISslPolicyValidationService sslPolicyValidationService, ChannelType channelType)
        {
            if (url == null) throw new ArgumentNullException(nameof(url));
            if (credentialResolver == null) throw new ArgumentNullException(nameof(credentialResolver));

            _SslPolicyValidationService = sslPolicyValidationService ?? throw new ArgumentNullException(nameof(sslPolicyValidationService));

            _ChannelType = channelType;
            _ResolveCredentialAsync = (passwordIsInvalid, token) => credentialResolver(url.Host, passwordIsInvalid, token);
            _ChannelTarget = ChannelTarget.WebRole;

            UpdateServiceCertificate(url);

            _BaseAddress = url.AbsoluteUri;
        }
        private void UpdateServiceCertificate(Uri url)
        {
            if (_CertificateCache.TryGetValue(url.Host, out var certificate))
                DiscoveredServerCertificate = certificate;
        }

        private Channel(Uri url, string clientCertificateName, string expectedServerCertificateThumbprint)
        {
            if (url == null) throw new ArgumentNullException(nameof(url));
            _ChannelType = ChannelType.HttpsWithsCertificateAuthentication;
            _ClientCertificateName = clientCertificateName;
            _ExpectedServerCertificateThumbprint = expectedServerCertificateThumbprint;
            _ResolveCredentialAsync = (_, __) => Task.FromResult<TokenizedCredential>(null);
            _ChannelTarget = ChannelTarget.ServiceRole;
            _ChannelTarget = ChannelTarget.WebRole;

            UpdateServiceCertificate(url);

            _BaseAddress = url.AbsoluteUri;
        }

        #region "Creation"

        /// <summary>
        /// Creates a shared memory based channel that only works withing the
        /// current security context.
        /// </summary>
        /// <returns>
        /// The channel.
        /// </returns>
        public static Channel CreateSharedMemoryChannel()
        {
            return new Channel(ChannelType.SharedMemory, string.Empty, 0, string.Empty, null, (_, passwordWasInvalid, __) =>
            {
                if (passwordWasInvalid)
                {
                    throw new UnauthorizedAccessException("Cannot contact the server role.");
                }

                return Task.FromResult<TokenizedCredential>(null);
            });
        }

        private static void ConfigureChannelFactoryForSharedMemory(ChannelFactory channelFactory, string serviceName)
        {
            if (channelFactory == null) throw new ArgumentNullException(nameof(channelFactory));

            channelFactory.Endpoint.Address = new EndpointAddress("net.pipe://localhost/EvdaDor/" + serviceName + "/");
            var binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport)
            {
                MaxReceivedMessageSize = MaxMessageSizeInBytes,
                ReaderQuotas =
                         {
                             MaxStringContentLength = MaxMessageSizeInBytes,
                             MaxArrayLength = MaxMessageSizeInBytes
                         }
            };
            binding.Security.Transport.ProtectionLevel = ProtectionLevel.EncryptAndSign;
            channelFactory.Endpoint.Binding = binding;
            channelFactory.Endpoint.ConfigureSerializationBehavior();
        }

        /// <summary>
        /// Creates a channel that uses HTTP and certificate authentication.
        /// </summary>
        /// <param name="serverAddress">The adress of the server.</param>
        /// <param name="serverPort">The port of the remote server.</param>
        /// <param name="clientCertificateName">Name of the client certificate.</param>
        /// <param name="expectedServerCertificateThumbprint">Thumbprint of the certificate expected from server.</param>
        /// <returns>
        /// The channel.
        /// </returns>
        /// <remarks>Never returns null.</remarks>
        public static Channel CreateHttpChannelWithCertificateAuthentication(string serverAddress, int serverPort, string clientCertificateName, string expectedServerCertificateThumbprint)
        {
            if (expectedServerCertificateThumbprint == null) throw new ArgumentNullException(nameof(expectedServerCertificateThumbprint));
            return new Channel(ChannelType.HttpWithCertificateAuthentication, serverAddress, serverPort, clientCertificateName, expectedServerCertificateThumbprint, (_, __, ___) => Task.FromResult<TokenizedCredential>(null));
        }

        /// <summary>
        /// Creates a channel that uses HTTP and Windows authentication.
        /// </summary>
        /// <param name="serverAddress">The adress of the server.</param>
        /// <param name="serverPort">The port of the remote server.</param>
        /// <param name="credentialResolver">The method that resolves credentials of necessary for client authentication.</param>
        /// <returns>
        /// The channel.
        /// </returns>
        /// <remarks>Never returns null.</remarks>
        public static Channel CreateHttpChannelWithWindowsAuthentication(string serverAddress, int serverPort, Func<string, bool, int?, Task<TokenizedCredential>> credentialResolver)
        {
            return new Channel(ChannelType.HttpWithWindowsAuthentication, serverAddress, serverPort, string.Empty, null, credentialResolver);
        }

        /// <summary>
        /// Creates a channel that uses HTTP and UserName authentication.
        /// </summary>
        /// <param name="serverAddress">The address of the server.</param>
        /// <param name="serverPort">The server port.</param>
        /// <param name="credentialResolver">The method that resolves credentials of necessary for client authentication.</param>
        /// <returns>
        /// The channel.
        /// </returns>
        /// <remarks>Never returns null.</remarks>
        public static Channel CreateHttpChannelWitUserNameAuthentication(string serverAddress, int serverPort, Func<string, bool, int?, Task<TokenizedCredential>> credentialResolver)
        {
            return new Channel(ChannelType.HttpWithUserNameAuthentication, serverAddress, serverPort, string.Empty, null, credentialResolver);
        }

        /// <summary>
        /// Creates a channel that uses HTTP and Anonymous Access.
        /// </summary>
        /// <param name="serverAddress">The address of the server.</param>
        /// <param name="serverPort">The server port.</param>
        /// <returns>
        /// The channel.
        /// </returns>
        /// <remarks>Never returns null.</remarks>
        public static Channel CreateHttpChannelWitAnonymousAccess(string serverAddress, int serverPort)
        {
            return new Channel(ChannelType.Anonymous, serverAddress, serverPort, string.Empty, null, (_, __, ___) => Task.FromResult<TokenizedCredential>(null));
        }

        /// <summary>
        /// Creates a channel that uses HTTPS and Windows authentication.
        /// </summary>
        /// <param name="url">The url of the server.</param>
        /// <param name="credentialResolver">The method that resolves credentials of necessary for client authentication.</param>
        /// <param name="sslPolicyValidationService">The SSL policy validation service to check certificates with.</param>
        /// <returns>The channel.</returns>
        /// <remarks>Never returns null.</remarks>
        public static Channel CreateHttpsChannelWithWindowsAuthentication(Uri url, Func<string, bool, int?, Task<TokenizedCredential>> credentialResolver, ISslPolicyValidationService sslPolicyValidationService)
        {
            return new Channel(url, credentialResolver, sslPolicyValidationService, ChannelType.HttpsWithWindowsAuthentication);
        }

        /// <summary>
        /// Creates a channel that uses HTTPS and UserName authentication.
        /// </summary>
        /// <param name="url">The url of the server.</param>
        /// <param name="credentialResolver">The method that resolves credentials of necessary for client authentication.</param>
        /// <param name="sslPolicyValidationService">The SSL policy validation service to check certificates with.</param>
        /// <returns>The channel.</returns>
        /// <remarks>Never returns null.</remarks>
        public static Channel CreateHttpsChannelWithUserNamePasswordAuthentication(Uri url, Func<string, bool, int?, Task<TokenizedCredential>> credentialResolver, ISslPolicyValidationService sslPolicyValidationService)
        {
            return new Channel(url, credentialResolver, sslPolicyValidationService, ChannelType.HttpsWithUserNameAuthentication);
        }

        /// <summary>
        /// Creates a channel that uses HTTPS and certificate authentication.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <param name="clientCertificateName">Name of the client certificate.</param>
        /// <param name="expectedServerCertificateThumbprint">Thumbprint of the certificate expected from server.</param>
        /// <returns>
        /// The channel.
        /// </returns>
        /// <remarks>Never returns null.</remarks>
        public static Channel CreateHttpsChannelWithCertificateAuthentication(Uri url, string clientCertificateName, string expectedServerCertificateThumbprint)
        {
            return new Channel(url, clientCertificateName, expectedServerCertificateThumbprint);
        }

        #endregion

        #region "Usage"

        /// <summary>
        /// Asynchronously executes the given service function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <typeparam name="TResult">The type of the service method to execute.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <param name="serviceName">Name of the service.</param>
        /// <returns>
        /// The result of the service call.
        /// </returns>
        public Task<TResult> ExecuteAsync<TChannel, TResult>(Expression<Func<TChannel, TResult>> code, string serviceName = null)
        {
            var methodName = code.GetMethodName();

            return UseServiceAsync<TChannel, TResult>((IClientChannel clientChannel) => PerformAsyncExecution<TChannel, TResult>(clientChannel, methodName), serviceName);
        }

        /// <summary>
        /// Asynchronously executes the given service function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <typeparam name="TArg1">The type of the used argument.</typeparam>
        /// <typeparam name="TResult">The type of the service method to execute.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <param name="arg1">The first argument of the method that should be executed</param>
        /// <param name="serviceName">Name of the service.</param>
        /// <returns>
        /// The result of the service call.
        /// </returns>
        public Task<TResult> ExecuteAsync<TChannel, TArg1, TResult>(Expression<Func<TChannel, TArg1, TResult>> code, TArg1 arg1, string serviceName = null)
        {
            var methodName = code.GetMethodName();

            return UseServiceAsync<TChannel, TResult>((IClientChannel clientChannel) => PerformAsyncExecution<TChannel, TResult>(clientChannel, methodName, arg1), serviceName);
        }

        /// <summary>
        /// Asynchronously executes the given service function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <typeparam name="TArg1">The type of the first  used argument.</typeparam>
        /// <typeparam name="TArg2">The type of the second used argument.</typeparam>
        /// <typeparam name="TResult">The type of the service method to execute.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <param name="arg1">The first argument of the method that should be executed</param>
        /// <param name="arg2">The second argument of the method that should be executed</param>
        /// <param name="serviceName">Name of the service.</param>
        /// <returns>
        /// The result of the service call.
        /// </returns>
        public Task<TResult> ExecuteAsync<TChannel, TArg1, TArg2, TResult>(Expression<Func<TChannel, TArg1, TArg2, TResult>> code, TArg1 arg1, TArg2 arg2, string serviceName = null)
        {
            var methodName = code.GetMethodName();

            return UseServiceAsync<TChannel, TResult>((IClientChannel clientChannel) => PerformAsyncExecution<TChannel, TResult>(clientChannel, methodName, arg1, arg2), serviceName);
        }

        /// <summary>
        /// Asynchronously executes the given service function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <typeparam name="TArg1">The type of the first  used argument.</typeparam>
        /// <typeparam name="TArg2">The type of the second used argument.</typeparam>
        /// <typeparam name="TArg3">The type of the third used argument.</typeparam>
        /// <typeparam name="TResult">The type of the service method to execute.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <param name="arg1">The first argument of the method that should be executed</param>
        /// <param name="arg2">The second argument of the method that should be executed</param>
        /// <param name="arg3">The third argument of the method that should be executed</param>
        /// <param name="serviceName">Name of the service.</param>
        /// <returns>
        /// The result of the service call.
        /// </returns>
        public Task<TResult> ExecuteAsync<TChannel, TArg1, TArg2, TArg3, TResult>(Expression<Func<TChannel, TArg1, TArg2, TArg3, TResult>> code, TArg1 arg1, TArg2 arg2, TArg3 arg3, string serviceName = null)
        {
            var methodName = code.GetMethodName();

            return UseServiceAsync<TChannel, TResult>((IClientChannel clientChannel) => PerformAsyncExecution<TChannel, TResult>(clientChannel, methodName, arg1, arg2, arg3), serviceName);
        }

        /// <summary>
        /// Asynchronously executes the given service function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <param name="serviceName">Name of the service.</param>
        public async Task ExecuteAsync<TChannel>(Expression<Action<TChannel>> code, string serviceName = null)
        {
            var methodName = code.GetMethodName();

            await UseServiceAsync<TChannel, object>((IClientChannel clientChannel) => PerformAsyncExecution<TChannel, object>(clientChannel, methodName), serviceName);
        }

        /// <summary>
        /// Asynchronously executes the given service function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <typeparam name="TArg1">The type of the used argument.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <param name="arg1">The first argument of the method that should be executed</param>
        /// <param name="serviceName">Name of the service.</param>
        public async Task ExecuteAsync<TChannel, TArg1>(Expression<Action<TChannel, TArg1>> code, TArg1 arg1, string serviceName = null)
        {
            var methodName = code.GetMethodName();

            await UseServiceAsync<TChannel, object>((IClientChannel clientChannel) => PerformAsyncExecution<TChannel, object>(clientChannel, methodName, arg1), serviceName);
        }

        /// <summary>
        /// Asynchronously executes the given service function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <typeparam name="TArg1">The type of the first  used argument.</typeparam>
        /// <typeparam name="TArg2">The type of the second used argument.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <param name="arg1">The first argument of the method that should be executed</param>
        /// <param name="arg2">The second argument of the method that should be executed</param>
        /// <param name="serviceName">Name of the service.</param>
        public async Task ExecuteAsync<TChannel, TArg1, TArg2>(Expression<Action<TChannel, TArg1, TArg2>> code, TArg1 arg1, TArg2 arg2, string serviceName = null)
        {
            var methodName = code.GetMethodName();

            await UseServiceAsync<TChannel, object>((IClientChannel clientChannel) => PerformAsyncExecution<TChannel, object>(clientChannel, methodName, arg1, arg2), serviceName);
        }

        /// <summary>
        /// Asynchronously executes the given service function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <typeparam name="TArg1">The type of the first  used argument.</typeparam>
        /// <typeparam name="TArg2">The type of the second used argument.</typeparam>
        /// <typeparam name="TArg3">The type of the third used argument.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <param name="arg1">The first argument of the method that should be executed</param>
        /// <param name="arg2">The second argument of the method that should be executed</param>
        /// <param name="arg3">The third argument of the method that should be executed</param>
        /// <param name="serviceName">Name of the service.</param>
        public async Task ExecuteAsync<TChannel, TArg1, TArg2, TArg3>(Expression<Action<TChannel, TArg1, TArg2, TArg3>> code, TArg1 arg1, TArg2 arg2, TArg3 arg3, string serviceName = null)
        {

            var methodName = code.GetMethodName();


            await UseServiceAsync<TChannel, object>((IClientChannel clientChannel) => PerformAsyncExecution<TChannel, object>(clientChannel, methodName, arg1, arg2, arg3), serviceName);
        }

        /// <summary>
        /// Asynchronously executes the given service function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <typeparam name="TArg1">The type of the first  used argument.</typeparam>
        /// <typeparam name="TArg2">The type of the second used argument.</typeparam>
        /// <typeparam name="TArg3">The type of the third used argument.</typeparam>
        /// <typeparam name="TArg4">The type of the fourth used argument.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <param name="arg1">The first argument of the method that should be executed</param>
        /// <param name="arg2">The second argument of the method that should be executed</param>
        /// <param name="arg3">The third argument of the method that should be executed</param>
        /// <param name="arg4">The fourth argument of the method that should be executed</param>
        /// <param name="serviceName">Name of the service.</param>
        public async Task ExecuteAsync<TChannel, TArg1, TArg2, TArg3, TArg4>(Expression<Action<TChannel, TArg1, TArg2, TArg3, TArg4>> code, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, string serviceName = null)
        {
            var methodName = code.GetMethodName();

            await UseServiceAsync<TChannel, object>((IClientChannel clientChannel) => PerformAsyncExecution<TChannel, object>(clientChannel, methodName, arg1, arg2, arg3, arg4), serviceName);
        }

        /// <summary>
        /// Performs an asynchronous execution on specified WCF service that
        /// can be provided using the <paramref name="channel"/> parameter.
        /// </summary>
        /// <typeparam name="T">The type of the result.</typeparam>
        /// <typeparam name="TChannel">The synchronous service contract.</typeparam>
        /// <param name="channel">The channel.</param>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        private static Task<T> PerformAsyncExecution<TChannel, T>(object channel, string methodName, params object[] parameters)
        {
            T endMethodResult;
            var tcs = new TaskCompletionSource<T>();

            var beginMethodName = "Begin" + methodName;
            var endMethodName = "End" + methodName;
            // The methods come from the asynchronous contract: Mono's channel proxy reports IClientChannel as its type.
            var channelType = _AsyncInterfaceBuilder.Get<TChannel>();
            var endMethod = channelType.GetMethod(endMethodName);

            try
            {
                var asyncMethodResult = (IAsyncResult)channelType.GetMethod(beginMethodName).Invoke(channel, 
                    parameters.Concat(new object[]
                        {
                            new AsyncCallback(ar =>
                            {
                                try
                                {
                                    if (ar.CompletedSynchronously)
                                    {
                                        // handle this in the other part of the code
                                        return;
                                    }

                                    endMethodResult = (T)endMethod.Invoke(channel, new object[] {ar});

                                    tcs.SetResult(endMethodResult);
                                }
                                catch (TargetInvocationException tiex)
                                {
                                    tcs.TrySetException(tiex.InnerException ?? tiex);
                                }
                                catch (Exception ex)
                                {
                                    tcs.TrySetException(ex);
                                }
                            }),
                            null
                        }).ToArray());
                if (asyncMethodResult.CompletedSynchronously)
                {
                    endMethodResult = (T)endMethod.Invoke(channel, new object[] { asyncMethodResult});

                    tcs.SetResult(endMethodResult);
                }
            }
            catch (TargetInvocationException tiex)
            {
                tcs.TrySetException(tiex.InnerException ?? tiex);
            }
            catch (Exception ex)
            {
                tcs.TrySetException(ex);
            }

            return tcs.Task;
        }
        
        /// <summary>
        /// Executes the given service function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <typeparam name="TReturn">The type of the service method to execute.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <returns>The result of the service call.</returns>
        public TReturn Execute<TChannel, TReturn>(Func<TChannel, TReturn> code)
        {
            return Execute(null, code);
        }

        private const int _MaxRetryCount = 3;

        /// <summary>
        /// Executes the given service function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <typeparam name="TReturn">The type of the service method to execute.</typeparam>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="code">The code to execute.</param>
        /// <returns>The result of the service call.</returns>
        public TReturn Execute<TChannel, TReturn>(string serviceName, Func<TChannel, TReturn> code)
        {
            return ExecuteCore(serviceName, code, 0);
        }

        private TReturn ExecuteCore<TChannel, TReturn>(string serviceName, Func<TChannel, TReturn> code, int retryCount)
        {
            try
            {
                return UseService(code, serviceName);
            }
            catch (FaultException<WebServiceInvocationFault> faultException)
            {
                if (faultException.Detail.Error != WellknownError.Unkown)
                {
                    throw;
                }

                throw new WebServiceCallFailedException("Web service call failed. Error: " + faultException.Detail.Message, faultException);
            }
            catch (SecurityNegotiationException ex) when (CertificatePolicyErrors.HasValue)
            {
                string message =
                    $"Web service call failed. Could not establish trust relationship for the SSL/TLS secure channel because the server certificate could not be validated successfully. Policy errors: {CertificatePolicyErrors.Value}.";

                throw new WebServiceCallFailedException(message, ex);
            }
            catch (EndpointNotFoundException)
            {
                throw;
            }
            catch (CommunicationException ex)
            {
                if (!(ex.InnerException is WebException webex)
                    || webex.Status != WebExceptionStatus.KeepAliveFailure
                    || retryCount == _MaxRetryCount)
                {
                    throw new WebServiceCallFailedException("Web service call failed. Error: " + ex.Message, ex);
                }

                // Retry when the connection could not be kept alive.
                return ExecuteCore(serviceName, code, retryCount + 1);
            }
            catch (Exception ex)
            {
                throw new WebServiceCallFailedException("Web service call failed. Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Executes the given service void function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <param name="code">The code to execute.</param>
        public void Execute<TChannel>(Action<TChannel> code)
        {
            Execute(null, code);
        }

        /// <summary>
        /// Executes the given service void function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <typeparam name="TArg">Type of the argument to pass to the function.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <param name="arg">The argument.</param>
        public void Execute<TChannel, TArg>(Action<TChannel, TArg> code, TArg arg)
        {
            Execute(null, code, arg);
        }

        /// <summary>
        /// Executes the given service void function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="code">The code to execute.</param>
        public void Execute<TChannel>(string serviceName, Action<TChannel> code)
        {
            try
            {
                UseService(code, serviceName);
            }
            catch (FaultException<WebServiceInvocationFault> faultException)
            {
                throw new WebServiceCallFailedException("Web service call failed. Error: " + faultException.Detail.Message, faultException);
            }
        }

        /// <summary>
        /// Executes the given service void function in a secure channel.
        /// </summary>
        /// <typeparam name="TChannel">The type of the WCF service.</typeparam>
        /// <typeparam name="TArg">Type of the argument to pass to the function.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <param name="arg">The argument.</param>
        /// <param name="serviceName">Name of the service.</param>
        public void Execute<TChannel, TArg>(string serviceName, Action<TChannel, TArg> code, TArg arg)
        {
            try
            {
                UseService(code, arg, serviceName);
            }
            catch (FaultException<WebServiceInvocationFault> faultException)
            {
                throw new WebServiceCallFailedException("Web service call failed. Error: " + faultException.Detail.Message, faultException);
            }
        }

        /// <summary>
        /// Uses the service.
        /// </summary>
        /// <typeparam name="TChannel">The type of the channel.</typeparam>
        /// <typeparam name="TReturn">The type of the return.</typeparam>
        /// <param name="code">The code.</param>
        /// <param name="serviceName">Name of the service.</param>
        /// <returns></returns>
        private TReturn UseService<TChannel, TReturn>(Func<TChannel, TReturn> code, string serviceName)
        {
            bool passwordIsInvalid = false;
            int? token = null;

            for (; ; )
            {
                var credential = _ResolveCredentialAsync(passwordIsInvalid, token).Result;
                token = credential?.Token;

                var channelFactory = GetCachedChannelFactory<TChannel>(_ChannelType, serviceName, credential?.Credential);
                TChannel channel = channelFactory.CreateChannel();

                var abort = true;

                try
                {
                    TReturn result = code(channel);

                    ((IClientChannel)channel).Close();

                    abort = false;

                    return result;
                }
                catch (SecurityNegotiationException ex)
                {
                    Exception inner = ex;
                    do
                    {
                        inner = inner.InnerException;
                    }
                    while (inner != null && !(inner is FaultException));
                    FaultException fault = inner as FaultException;

                    if (fault?.Code?.SubCode == null || fault.Code.SubCode.Name != "FailedAuthentication")
                    {
                        throw;
                    }

                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                catch (FaultException faultException)
                {
                    if (faultException.Code?.SubCode == null ||
                        faultException.Code.SubCode.Name != "FailedAuthentication")
                    {
                        throw;
                    }

                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                catch (SecurityAccessDeniedException)
                {
                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                catch (AuthenticationException)
                {
                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                catch (MessageSecurityException)
                {
                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                finally
                {
                    if (abort)
                        ((IClientChannel)channel).Abort();
                }
            }
        }

        private async Task<TReturn> UseServiceAsync<TChannel, TReturn>(Func<TChannel, Task<TReturn>> code, string serviceName)
        {
            bool passwordIsInvalid = false;
            int? token = null;

            for (; ;)
            {
                var credential = await _ResolveCredentialAsync(passwordIsInvalid, token);
                token = credential?.Token;

                var channelFactory = GetCachedChannelFactory<TChannel>(_ChannelType, serviceName, credential?.Credential);
                var channel = channelFactory.CreateChannel();
                var error = true;

                try
                {
                    var result = await code(channel);

                    ((IClientChannel)channel).Close();

                    error = false;

                    return result;
                }
                catch (SecurityNegotiationException ex)
                {
                    Exception inner = ex;
                    do
                    {
                        inner = inner.InnerException;
                    }
                    while (inner != null && !(inner is FaultException));
                    FaultException fault = inner as FaultException;

                    if (fault?.Code?.SubCode == null || fault.Code.SubCode.Name != "FailedAuthentication")
                    {
                        throw;
                    }

                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                catch (SecurityAccessDeniedException)
                {
                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                catch (AuthenticationException)
                {
                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                catch (MessageSecurityException)
                {
                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                finally
                {
                    if (error)
                        ((IClientChannel)channel).Abort();
                }
            }
        }

        /// <summary>
        /// Tells the system to drop a channel factory from cache to enforce creating a new one.
        /// </summary>
        private static void InvalidateChannelFactory(ChannelFactory factory)
        {
            lock (_CachedFactoryLock)
            {
                var pair = _CachedFactories.FirstOrDefault(_ => _.Value == factory);

                if (pair.Value == factory)
                {
                    _CachedFactories.Remove(pair.Key);
                }
            }
        }

        public static void InvalidateAllChannelFactories()
        {
            lock (_CachedFactoryLock)
            {
                _CachedFactories.Clear();
            }
        }

        /// <summary>
        /// Uses the service through a generated asynchronous variant of the service interface.
        /// </summary>
        /// <typeparam name="TChannel">The type of the channel.</typeparam>
        /// <typeparam name="TResult">The result of the code to execute.</typeparam>
        /// <param name="code">The code to execute.</param>
        /// <param name="serviceName">Name of the service.</param>
        /// <returns>The result of the 'code' method.</returns>
        private async Task<TResult> UseServiceAsync<TChannel, TResult>(Func<IClientChannel, Task<TResult>> code, string serviceName)
        {
            bool error = true;
            bool passwordIsInvalid = false;
            int? token = null;

            for (; ; )
            {
                var credential = await _ResolveCredentialAsync(passwordIsInvalid, token);
                token = credential?.Token;

                ChannelFactory channelFactory = GetCachedChannelFactory(_AsyncInterfaceBuilder.Get<TChannel>(), _ChannelType, serviceName, credential?.Credential);
                IClientChannel channel = await Task.Factory.StartNew(() => (IClientChannel)channelFactory.GetType().GetMethod("CreateChannel", Type.EmptyTypes).Invoke(channelFactory, null));

                try
                {
                    TResult result = await code(channel);

                    channel.Close();
                    error = false;

                    return result;
                }
                catch (SecurityNegotiationException ex)
                {
                    Exception inner = ex;
                    do
                    {
                        inner = inner.InnerException;
                    }
                    while (inner != null && !(inner is FaultException));
                    FaultException fault = inner as FaultException;

                    if (fault?.Code?.SubCode == null || fault.Code.SubCode.Name != "FailedAuthentication")
                    {
                        throw;
                    }

                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                catch (FaultException fault)
                {
                    if (fault.Code?.SubCode == null || fault.Code.SubCode.Name != "FailedAuthentication")
                    {
                        throw;
                    }

                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                catch (SecurityAccessDeniedException)
                {
                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                catch (AuthenticationException)
                {
                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                catch (MessageSecurityException)
                {
                    passwordIsInvalid = true;
                    InvalidateChannelFactory(channelFactory);
                }
                finally
                {
                    if (error)
                        channel.Abort();
                }
            }
        }

        /// <summary>
        /// Uses the service.
        /// </summary>
        /// <typeparam name="TChannel">The type of the channel.</typeparam>
        /// <param name="code">The code.</param>
        /// <param name="serviceName">Name of the service.</param>
        private void UseService<TChannel>(Action<TChannel> code, string serviceName)
        {
            var credential = _ResolveCredentialAsync(false, null).Result;
            
            var factory = GetCachedChannelFactory<TChannel>(_ChannelType, serviceName, credential?.Credential);
            TChannel channel = factory.CreateChannel();

            var abort = true;

            try
            {
                code(channel);
                ((IClientChannel)channel).Close();

                abort = false;
            }
            finally
            {
                if (abort)
                    ((IClientChannel)channel).Abort();
            }
        }

        /// <summary>
        /// Uses the service.
        /// </summary>
        /// <typeparam name="TChannel">The type of the channel.</typeparam>
        /// <typeparam name="TArg">The type of the argument.</typeparam>
        /// <param name="code">The code.</param>
        /// <param name="arg">The argument.</param>
        /// <param name="serviceName">Name of the service.</param>
        private void UseService<TChannel, TArg>(Action<TChannel, TArg> code, TArg arg, string serviceName)
        {
            var credential = _ResolveCredentialAsync(false, null).Result;
            var factory = GetCachedChannelFactory<TChannel>(_ChannelType, serviceName, credential?.Credential);
            TChannel channel = factory.CreateChannel();

            var abort = true;

            try
            {
                code(channel, arg);
                ((IClientChannel)channel).Close();

                abort = false;
            }
            finally
            {
                if (abort)
                    ((IClientChannel)channel).Abort();
            }
        }

        private ChannelFactory<TChannel> GetCachedChannelFactory<TChannel>(ChannelType channelType, string serviceName, NetworkCredential credential)
        {
            return (ChannelFactory<TChannel>)GetCachedChannelFactory(typeof(TChannel), channelType, serviceName, credential);
        }

        /// <summary>
        /// Gets the factory for the given channel type.
        /// </summary>
        /// <param name="type">The type of the channel.</param>
        /// <param name="channelType">The type of this hannel.</param>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="credential">The credential.</param>
        /// <returns>
        /// The channel factory.
        /// </returns>
        /// <remarks>Keeps the ChannelFactory instances as long as possible.</remarks>
        private ChannelFactory GetCachedChannelFactory(Type type, ChannelType channelType, string serviceName, NetworkCredential credential)
        {
            ChannelFactory factory;

            var name = type.Name.Substring(1);

            var isAsync = false;
            if (name.EndsWith("Async"))
            {
                name = name.Substring(0, name.Length - 5);
                isAsync = true;
            }


            if (_ChannelTarget == ChannelTarget.ServiceRole)
            {
                serviceName += name;
            }
            else
            {
                serviceName = serviceName + name + ".svc";
            }
            
            lock (_CachedFactoryLock)
            {
                if (_CachedFactories.TryGetValue(GetCacheKey(serviceName+ isAsync.ToString() + _ExpectedServerCertificateThumbprint), out factory))
                {
                    if (factory.State == CommunicationState.Opened)
                    {
                        return factory;
                    }
                }
            }

            // The endpoint is handed in: Mono's parameterless ChannelFactory<T>() leaves Endpoint null.
            factory = (ChannelFactory)Activator.CreateInstance(typeof(ChannelFactory<>).MakeGenericType(type), new System.ServiceModel.Description.ServiceEndpoint(System.ServiceModel.Description.ContractDescription.GetContract(type)));

            switch (_ChannelType)
            {
                case ChannelType.HttpWithWindowsAuthentication:
                    factory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
                    factory.Credentials.Windows.ClientCredential = credential;
                    ConfigureChannelFactoryForHttpWithWindowsAuthentication(factory, serviceName);
                    break;

                case ChannelType.HttpWithUserNameAuthentication:
                    factory.Credentials.UserName.UserName = credential.UserName;
                    factory.Credentials.UserName.Password = credential.Password;
                    factory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.None;
                    ConfigureChannelFactoryForHttpWithUserNameAuthentication(factory, serviceName);
                    break;

                case ChannelType.HttpsWithUserNameAuthentication:
                    factory.Credentials.UserName.UserName = credential.UserName;
                    factory.Credentials.UserName.Password = credential.Password;
                    ConfigureChannelFactoryForHttpsWithUsernameAuthentication(factory, serviceName);
                    break;

                case ChannelType.HttpsWithWindowsAuthentication:
                    factory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
                    factory.Credentials.Windows.ClientCredential = credential;
                    ConfigureChannelFactoryForHttpsWithWindowsAuthentication(factory, serviceName);
                    break;

                case ChannelType.HttpsWithsCertificateAuthentication:
                    ConfigureChannelFactoryForHttpsWithCertificateAuthentication(factory, serviceName);
                    break;

                case ChannelType.HttpWithCertificateAuthentication:
                    ConfigureChannelFactoryForHttpWithCertificateAuthentication(factory, serviceName);
                    break;

                case ChannelType.SharedMemory:
                    factory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
                    factory.Credentials.Windows.ClientCredential = credential;
                    ConfigureChannelFactoryForSharedMemory(factory, serviceName);
                    break;

                case ChannelType.Anonymous:
                    ConfigureChannelFactoryForAnonymousAccess(factory, serviceName);
                    break;

                default:
                    throw new InvalidEnumArgumentException(nameof(channelType), (int)channelType, typeof(ChannelType));
            }

            lock (_CachedFactoryLock)
            {
                _CachedFactories[GetCacheKey(serviceName+ isAsync.ToString() + _ExpectedServerCertificateThumbprint)] = factory;
            }

            return factory;
        }

        private string GetCacheKey(string serviceName)
        {
            return _BaseAddress + serviceName;
        }

        private void ConfigureChannelFactoryForHttpWithWindowsAuthentication(ChannelFactory channelFactory, string serviceName)
        {
            if (channelFactory == null)
            {
                throw new ArgumentNullException(nameof(channelFactory));
            }

            channelFactory.Endpoint.Address = new EndpointAddress(new Uri(string.Format("{0}{1}/{2}/", _BaseAddress, serviceName, MessageCredentialType.Windows)));
            channelFactory.Endpoint.Binding = CommonBindings.HttpWindowsBinding;
            channelFactory.Endpoint.ConfigureSerializationBehavior();
        }

        private void ConfigureChannelFactoryForHttpWithUserNameAuthentication(ChannelFactory channelFactory, string serviceName)
        {
            if (channelFactory == null)
            {
                throw new ArgumentNullException(nameof(channelFactory));
            }

            channelFactory.Endpoint.Address = new EndpointAddress(new Uri(string.Format("{0}{1}/{2}", _BaseAddress, serviceName, MessageCredentialType.UserName)), EndpointIdentity.CreateDnsIdentity("test"));
            channelFactory.Endpoint.Binding = CreateUserNameBinding(CommonBindings.HttpUsernameBinding);
            channelFactory.Endpoint.ConfigureSerializationBehavior();
        }

        private void ConfigureChannelFactoryForAnonymousAccess(ChannelFactory channelFactory, string serviceName)
        {
            if (channelFactory == null)
            {
                throw new ArgumentNullException(nameof(channelFactory));
            }

            channelFactory.Endpoint.Address = new EndpointAddress(new Uri(string.Format("{0}{1}/{2}", _BaseAddress, serviceName, MessageCredentialType.None)), EndpointIdentity.CreateDnsIdentity("test"));
            channelFactory.Endpoint.Binding = CommonBindings.AnonymousBinding;
            channelFactory.Endpoint.ConfigureSerializationBehavior();
        }

        private static Binding CreateUserNameBinding(Binding binding)
        {
            var bindingElements = binding.CreateBindingElements();
            bindingElements.Find<SecurityBindingElement>().LocalClientSettings.IdentityVerifier = new NoneIdentityVerifier();

            return new CustomBinding(bindingElements);
        }

        /// <summary>
        /// Configures channel factory <paramref name="channelFactory"/> for HTTPS with Windows authentication.
        /// </summary>
        private void ConfigureChannelFactoryForHttpsWithWindowsAuthentication(ChannelFactory channelFactory, string serviceName)
        {
            if (channelFactory == null)
            {
                throw new ArgumentNullException(nameof(channelFactory));
            }

            string baseUrl = _BaseAddress;
            if (!baseUrl.EndsWith("/", StringComparison.Ordinal))
                baseUrl += "/";

            var url = new Uri(baseUrl + serviceName.Replace(".svc", ".Windows.svc"));

            channelFactory.Endpoint.Address = new EndpointAddress(url);
            channelFactory.Endpoint.Binding = CommonBindings.HttpsWindowsBinding;
            channelFactory.Endpoint.ConfigureSerializationBehavior();

            UpdateServiceCertificate(url);

            _SslPolicyValidationService.AddValidator(url.AbsoluteUri, ServerCertificateValidationCallback);
        }

        /// <summary>
        /// Configures channel factory <paramref name="channelFactory"/> for HTTPS with Username authentication.
        /// </summary>
        private void ConfigureChannelFactoryForHttpsWithUsernameAuthentication(ChannelFactory channelFactory, string serviceName)
        {
            if (channelFactory == null)
            {
                throw new ArgumentNullException(nameof(channelFactory));
            }

            string baseUrl = _BaseAddress;
            if (!baseUrl.EndsWith("/", StringComparison.Ordinal))
                baseUrl += "/";

            var url = new Uri(baseUrl + serviceName.Replace(".svc", ".Username.svc"));

            channelFactory.Endpoint.Address = new EndpointAddress(url);
            channelFactory.Endpoint.Binding = CommonBindings.HttpsUsernameBinding;
            channelFactory.Endpoint.ConfigureSerializationBehavior();

            UpdateServiceCertificate(url);
            _SslPolicyValidationService.AddValidator(url.AbsoluteUri, ServerCertificateValidationCallback);
        }

        private void ConfigureChannelFactoryForHttpsWithCertificateAuthentication(ChannelFactory channelFactory, string serviceName)
        {
            if (channelFactory == null)
            {
                throw new ArgumentNullException(nameof(channelFactory));
            }

            string baseUrl = _BaseAddress;
            if (!baseUrl.EndsWith("/", StringComparison.Ordinal))
                baseUrl += "/";

            var url = new Uri(baseUrl + serviceName);

            channelFactory.Endpoint.Address = new EndpointAddress(url);
            channelFactory.Endpoint.Binding = CommonBindings.HttpsCertificateBinding;

            channelFactory.Credentials.ClientCertificate.SetCertificate(
               System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine,
               System.Security.Cryptography.X509Certificates.StoreName.My,
               System.Security.Cryptography.X509Certificates.X509FindType.FindBySubjectDistinguishedName,
               _ClientCertificateName);
            channelFactory.Credentials.ServiceCertificate.SslCertificateAuthentication = new X509ServiceCertificateAuthentication
            {
                CertificateValidationMode = X509CertificateValidationMode.Custom,
                CustomCertificateValidator = new CallbackCertificateValidator(certificate =>
                    ValidationCallback(certificate, true))
            };

            channelFactory.Endpoint.ConfigureSerializationBehavior();
        }

        private void ConfigureChannelFactoryForHttpWithCertificateAuthentication(ChannelFactory channelFactory, string serviceName)
        {
            if (channelFactory == null)
            {
                throw new ArgumentNullException(nameof(channelFactory));
            }

            string baseUrl = _BaseAddress;
            if (!baseUrl.EndsWith("/", StringComparison.Ordinal))
                baseUrl += "/";

            var url = new Uri(string.Format("{0}{1}/{2}", baseUrl, serviceName, MessageCredentialType.Certificate));

            channelFactory.Endpoint.Address = new EndpointAddress(url,
                new X509CertificateThumbprintEndpointIdentity(_ExpectedServerCertificateThumbprint));

            Binding binding = CommonBindings.HttpCertificateBinding;
            var bindingElements = CommonBindings.ConfigureBindingForGzip(binding);
            bindingElements.Find<SecurityBindingElement>().LocalClientSettings.IdentityVerifier =
                X509CertificateThumbprintIdentityVerifier.Default;
            binding = new CustomBinding(bindingElements);

            channelFactory.Endpoint.Binding = binding;

            channelFactory.Credentials.ClientCertificate.SetCertificate(
                System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine,
                System.Security.Cryptography.X509Certificates.StoreName.My,
                System.Security.Cryptography.X509Certificates.X509FindType.FindBySubjectDistinguishedName,
                _ClientCertificateName);

            
            var authentication = channelFactory.Credentials.ServiceCertificate.Authentication;
            authentication.CertificateValidationMode = X509CertificateValidationMode.Custom;
            authentication.CustomCertificateValidator =
                new CallbackCertificateValidator(certificate => ValidationCallback(certificate, false));
            authentication.RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck;
            authentication.TrustedStoreLocation = System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine;

            channelFactory.Endpoint.ConfigureSerializationBehavior();
        }
        #endregion
    }
}
