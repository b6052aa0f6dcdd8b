/*
 * Email hint categories for attachments the attachment manager removed, temporarily blocked or
 * made available.
 */
namespace Brarebex.EvdaDor.TemplateModels
{
    public enum EmailHintCategory
    {
        None,
        AttachmentManagerRemoved,
        AttachmentManagerTemporarilyBlocked,
        AttachmentManagerAvailable
    }
}
