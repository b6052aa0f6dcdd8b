/*
 * Pairs a YARA status with an optional match string, compared by value.
 */
namespace EvdaDor.Bitdender.Client;

public readonly record struct NestedYara(YaraStatus Status, string? Match);
