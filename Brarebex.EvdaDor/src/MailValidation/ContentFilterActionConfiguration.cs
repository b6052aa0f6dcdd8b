/*
 * Abstract holder for a subset of the content filter settings: name, PDF handling, Word and Excel
 * conversion, original-document retention and administrative approval. It has no logic, copying or
 * equality of its own.
 */
using System;
using System.Xml.Serialization;
using Brarebex.EvdaDor.ServiceConfiguration;

namespace Brarebex.EvdaDor.MailValidation
{
    public abstract class ContentFilterActionConfiguration
    {
        public string Name { get; set; }
        public bool RemoveActiveContentFromPdf { get; set; }
        public bool ConvertWordDocumentToPdf { get; set; }
        public bool ConvertExcelDocumentToPdf { get; set; }
        public DocumentRetentionType OriginalDocumentRetention { get; set; }
        public bool RequireAdministrativeApproval { get; set; }
        public bool SendAdministrativeNotification { get; set; }
        public TimeSpan? AutoApproveThreshold { get; set; }
    }
}
