namespace PrineMex.Roundtrip;

/// <summary>
/// One round-trip message. The acknowledgements pass (entity name, cloud id, on-prem id, result message, action,
/// success, trace id) in this order; the migration progress names each field.
/// </summary>
public record RoundtripEntity(string App, string Target, string Path, string PushEntityJson, int ApiOption, bool FinishedStatus, string MetricsEntityJson);
