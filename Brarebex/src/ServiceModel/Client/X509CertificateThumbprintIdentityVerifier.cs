/*
 * Accepts a service only when a claim set of the authorization context holds a thumbprint claim
 * whose bytes equal those of the endpoint identity's own thumbprint claim. TryGetIdentity hands
 * back the address's identity unchanged and fails when there is none.
 */
namespace Brarebex.ServiceModel.Client
{
    using System.IdentityModel.Claims;
    using System.IdentityModel.Policy;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Security;

    /// <summary>
    /// Accepts a service whose certificate has the thumbprint of the endpoint's
    /// <see cref="X509CertificateThumbprintEndpointIdentity"/>.
    /// </summary>
    public sealed class X509CertificateThumbprintIdentityVerifier : IdentityVerifier
    {
        public static readonly X509CertificateThumbprintIdentityVerifier Default = new X509CertificateThumbprintIdentityVerifier();

        public override bool CheckAccess(EndpointIdentity identity, AuthorizationContext authContext)
        {
            // A null identity, or one whose claim is not a thumbprint claim holding a byte array,
            // is refused before any claim set is searched.
            if (!(identity?.IdentityClaim?.Resource is byte[] expected) || identity.IdentityClaim.ClaimType != ClaimTypes.Thumbprint)
            {
                return false;
            }

            return authContext.ClaimSets
                .SelectMany(claimSet => claimSet.FindClaims(ClaimTypes.Thumbprint, null))
                .Any(claim => claim.Resource is byte[] thumbprint && thumbprint.SequenceEqual(expected));
        }

        public override bool TryGetIdentity(EndpointAddress reference, out EndpointIdentity identity)
        {
            identity = reference.Identity;
            return identity != null;
        }
    }
}
