namespace Brarebex.ServiceModel.Client
{
    /// <summary>
    /// The communications layer between a client and the server role, implemented by <see cref="Channel"/>.
    /// </summary>
    public interface IChannel
    {
    }
}
