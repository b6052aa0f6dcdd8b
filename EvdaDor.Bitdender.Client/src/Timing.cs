/*
 * Three integer timing figures (total, request parsing and scan), compared by value.
 */
namespace EvdaDor.Bitdender.Client;

public readonly record struct Timing(int Total, int ParseRequest, int Scan);
