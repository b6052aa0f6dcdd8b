namespace Brarebex.ServiceModel.Client
{
    using System.Net;

    /// <summary>
    /// A credential from a channel's credential resolver. The token is handed back to the resolver
    /// when the credential was rejected, so it knows which credential to ask for again.
    /// </summary>
    public sealed class TokenizedCredential
    {
        public TokenizedCredential(NetworkCredential credential, int? token)
        {
            Credential = credential;
            Token = token;
        }

        public NetworkCredential Credential { get; }

        public int? Token { get; }
    }
}
