namespace Brarebex.ServiceModel.Client
{
    /// <summary>
    /// The role a <see cref="Channel"/> talks to: the server role's self-hosted services
    /// ("{base}{Service}") or the web role's ("{base}{Service}.svc").
    /// </summary>
    public enum ChannelTarget
    {
        ServiceRole,
        WebRole
    }
}
