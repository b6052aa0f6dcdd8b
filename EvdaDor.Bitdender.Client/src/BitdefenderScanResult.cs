using System;
using System.Collections.Generic;

namespace EvdaDor.Bitdender.Client;

/// <summary>
/// The outcome of an e-mail scan: the absolute URLs found, the spam verdict, the headers the
/// server asks to add, and the whole reply.
/// </summary>
public record BitdefenderScanResult(IEnumerable<Uri> Urls, BitdefenderSpamVerdict SpamVerdict, IReadOnlyList<string> Headers, BitdefenderResponse Response);
