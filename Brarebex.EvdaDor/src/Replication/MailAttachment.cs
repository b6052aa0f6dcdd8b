using System; 
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    ///     Gibt einen Anhang an.
    /// </summary>
    [Serializable]
    public sealed class MailAttachment
    {
        /// <summary>
        ///     Gibt den Dateinamen zurück.
        /// </summary>
        public string Filename { get; }

        /// <summary>
        ///     Gibt den Dateiinhalt zurück.
        /// </summary>
        public byte[] Content { get; }

        /// <summary>
        ///     Gibt den Inhaltstyp zurück.
        /// </summary>
        public string ContentType { get; }

        /// <summary>
        ///     Gibt an, ob es sich hierbei um eine Large-File-Datei handelt.
        /// </summary>
        public bool IsLargeFile { get; }

        /// <summary>
        ///     Gibt die URL zum Herunterladen zurück.
        /// </summary>
        public Uri LargeFileDownloadUrl { get; }

        /// <summary>
        /// The private constructor lets Json.NET restore IsLargeFile exactly as serialized instead
        /// of deriving it again.
        /// </summary>
        [JsonConstructor]
        private MailAttachment(string filename, byte[] content, string contentType, bool isLargeFile, Uri largeFileDownloadUrl)
        {
            Filename = filename;
            Content = content;
            ContentType = contentType;
            LargeFileDownloadUrl = largeFileDownloadUrl;
            // Content is kept by reference; null content is allowed.
            IsLargeFile = isLargeFile;
        }

        /// <summary>
        ///     Initialisiert die Instanz.
        /// </summary>
        /// <param name="filename">Der Dateiname.</param>
        /// <param name="content">Der Dateiinhalt.</param>
        /// <param name="contentType">Der Inhaltstyp.</param>
        /// <param name="largeFileDownloadUrl">Die URL zum herunterladen.</param>
        public MailAttachment(string filename, byte[] content, string contentType, Uri largeFileDownloadUrl = null)
            : this(filename, content, contentType, largeFileDownloadUrl != null, largeFileDownloadUrl)
        {
        }
    }
}
