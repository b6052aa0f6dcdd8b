namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Where the identity provider that signs users in is hosted.
    /// </summary>
    public enum IdentityProviderType
    {
        OnPremise = 0,
        Cloud = 1
    }
}
