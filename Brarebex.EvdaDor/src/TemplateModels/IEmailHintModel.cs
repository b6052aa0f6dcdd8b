using System;

namespace Brarebex.EvdaDor.TemplateModels
{
    /// <summary>
    /// Contract for all email hint template models.
    /// </summary>
    public interface IEmailHintModel
    {
        /// <summary>
        /// Attachment that the hint refers to.
        /// </summary>
        Guid AttachmentId { get; }

        EmailHintCategory Category { get; }
    }
}
