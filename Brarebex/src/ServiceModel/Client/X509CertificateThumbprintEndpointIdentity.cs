namespace Brarebex.ServiceModel.Client
{
    using System;
    using System.IdentityModel.Claims;
    using System.Runtime.Remoting.Metadata.W3cXsd2001;
    using System.ServiceModel;

    /// <summary>
    /// The identity of a service that is known by the thumbprint of its certificate.
    /// </summary>
    public sealed class X509CertificateThumbprintEndpointIdentity : EndpointIdentity
    {
        /// <param name="thumbprint">The SHA-1 thumbprint of the certificate, in hexadecimal.</param>
        public X509CertificateThumbprintEndpointIdentity(string thumbprint)
        {
            if (thumbprint == null) throw new ArgumentNullException(nameof(thumbprint));

            Initialize(Claim.CreateThumbprintClaim(SoapHexBinary.Parse(thumbprint).Value));
        }
    }
}
