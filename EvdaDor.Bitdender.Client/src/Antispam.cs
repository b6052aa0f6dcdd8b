using System.Collections.Generic;

namespace EvdaDor.Bitdender.Client;

/// <summary>
/// The antispam section of a reply. Threats holds the server's threat strings, which the client
/// maps to <see cref="BitdefenderSpamCategories"/>.
/// </summary>
public readonly record struct Antispam(
    List<string>? Threats,
    int ThreatLevel,
    List<string>? ExtractedURLs,
    List<string>? Headers,
    List<AntispamDetail>? Details,
    List<Attachment>? Attachments,
    List<AttachmentFlag>? AttachmentFlags,
    List<Brand>? Brands,
    Language Language);
