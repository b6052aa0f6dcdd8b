/*
 * Immutable value record for one attachment as read from JSON, with the archive-origin field
 * mapped to its snake_case property name.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace EvdaDor.Bitdender.Client
{
    public readonly record struct Attachment(
        string Filename,
        string Ext,
        string Format,
        string Type,
        string Sha256,
        [property: JsonPropertyName("extracted_from_archive")]
        string ExtractedFromArchive,
        List<string> Urls);
}
