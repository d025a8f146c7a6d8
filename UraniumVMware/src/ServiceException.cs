using System;

public sealed class ServiceException : ApplicationException
{
	public int errorCode;

	/// <summary>
	/// Logs the code and text as the exception is built, before it is thrown.
	/// </summary>
	public ServiceException(int code, string text)
		: base(text)
	{
		errorCode = 0;
		errorCode = code;
		FileLogger.Log(StringTable.gw(201406644) + code.ToString() + StringTable.gw(201406665) + text);
	}
}
