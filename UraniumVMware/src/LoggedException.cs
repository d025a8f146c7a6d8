using System;

public sealed class LoggedException : ApplicationException
{
	public string message;

	/// <summary>
	/// Every construction also writes a log line.
	/// </summary>
	public LoggedException(string text = "")
	{
		message = string.Empty;
		message = text;
		FileLogger.Log(StringTable.gw(201400340));
	}
}
