namespace Brarebex.ServiceModel.Client
{
    /// <summary>
    /// The transport and client authentication of a <see cref="Channel"/>.
    /// </summary>
    public enum ChannelType
    {
        Undefined = 0,
        SharedMemory,
        HttpWithCertificateAuthentication,
        HttpWithWindowsAuthentication,
        HttpWithUserNameAuthentication,
        Anonymous,
        HttpsWithWindowsAuthentication,
        HttpsWithUserNameAuthentication,
        HttpsWithsCertificateAuthentication
    }
}
