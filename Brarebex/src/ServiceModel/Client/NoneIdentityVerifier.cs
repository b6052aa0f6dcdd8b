namespace Brarebex.ServiceModel.Client
{
    using System.IdentityModel.Policy;
    using System.ServiceModel;
    using System.ServiceModel.Security;

    /// <summary>
    /// Accepts any service identity. Used where the service credential is negotiated and the
    /// endpoint's identity is a placeholder.
    /// </summary>
    public sealed class NoneIdentityVerifier : IdentityVerifier
    {
        public override bool CheckAccess(EndpointIdentity identity, AuthorizationContext authContext)
        {
            return true;
        }

        public override bool TryGetIdentity(EndpointAddress reference, out EndpointIdentity identity)
        {
            identity = reference.Identity ?? EndpointIdentity.CreateDnsIdentity(reference.Uri.DnsSafeHost);
            return true;
        }
    }
}
