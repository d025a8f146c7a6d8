/// <summary>
/// Holds a single process-wide boolean switch that starts false.
/// </summary>
internal static class RuntimeFlags {
    public static bool IsEnabled = false;
}
