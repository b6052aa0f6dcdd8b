/*
 * What happens to a document. Discard is zero, so it is the default value.
 */
namespace Brarebex.EvdaDor.ServiceConfiguration
{
    public enum DocumentRetentionType
    {
        Discard = 0,
        UploadToWebPortal = 1,
        KeepOnMail = 2
    }
}
