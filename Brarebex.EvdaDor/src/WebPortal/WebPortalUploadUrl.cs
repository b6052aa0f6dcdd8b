namespace Brarebex.EvdaDor.WebPortal
{
    /// <summary>
    /// Which of the web portal's URLs the gateway uploads large files to.
    /// </summary>
    public enum WebPortalUploadUrl
    {
        Internal,
        External
    }
}
