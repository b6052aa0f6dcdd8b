/*
 * Per-item scan outcome as a readonly record struct: value equality compares Objflags by list
 * reference, not by contents, and that list stays mutable.
 */
using System.Collections.Generic;

namespace EvdaDor.Bitdender.Client;

public readonly record struct Nested(
    int Rts,
    string ExtractedFile,
    int ArchiveLevel,
    AntimalwareResult Result,
    string? ThreatType,
    string? ThreatName,
    PreFilterResult PrefilterResult,
    PreFilterFileType PrefilterFileType,
    string? Sha256,
    int Size,
    List<AntimalwareScanObjectFlag>? Objflags,
    ParanoidDetection? ParanoidDetection,
    SandboxStatus? SandboxStatus,
    string? SandboxSubmissionId,
    string? SandboxError,
    string? SandboxResult,
    NestedYara Yara
);
