/*
 * Readonly value record combining a prefilter outcome, nested result and sandbox state.
 */
namespace EvdaDor.Bitdender.Client;

public readonly record struct Prefilter(
    Status Status,
    int Timing,
    Source Source,
    PreFilterFileType FileType,
    PreFilterResult Result,
    PreFilterResult NestedResult,
    string? SandboxSubmissionId,
    SandboxStatus SandboxStatus,
    string? SandboxResult);
