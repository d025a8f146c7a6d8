/// <summary>What the maintenance tab shows while a check or an action runs (MainForm.ShowState and ApplyState).</summary>
public enum UiState
{
    Checking,
    Ready,
    NotReady,
    Busy
}

/// <summary>The outcome of DbHelper.TestDbConnection, shown in the status rows of the maintenance tab.</summary>
public sealed class ResultInfo
{
    public bool Success;
    public string Server;
    public string Database;
    public string Message;
}

internal static class ErrorLogger
{
    public static void LogError(System.Exception ex, string message)
    {
        MainForm.WriteLog(ex.GetType().FullName + ": " + message);
    }
}
