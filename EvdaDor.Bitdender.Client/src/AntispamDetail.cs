namespace EvdaDor.Bitdender.Client;

/// <summary>
/// One antispam detail entry. The client reads none of its fields, so none is declared.
/// </summary>
public readonly record struct AntispamDetail;
