using System;
using System.IO;
using Microsoft.VisualBasic;

public sealed class FileLogger
{
	public FileLogger()
	{
	}

	/// <summary>
	/// Opens and closes the file on every call, so every line is on disk before the next write.
	/// </summary>
	public static void Log(string message)
	{
		string path = AppDomain.CurrentDomain.BaseDirectory + StringTable.gw(201402994);
		StreamWriter streamWriter = new StreamWriter(path, append: true);
		streamWriter.Write(DateAndTime.Now.ToString(StringTable.gw(201401749)) + StringTable.gw(201406665));
		streamWriter.WriteLine(message);
		streamWriter.Flush();
		streamWriter.Close();
		Console.Write(DateAndTime.Now.ToString(StringTable.gw(201401749)) + StringTable.gw(201406665));
		Console.WriteLine(message);
	}

	public static void LogProgress(string name, long done, long total)
	{
		if (total > 0)
		{
			// The percentage is rounded down, so 999 of 1000 shows 99.
			Console.WriteLine(StringTable.gw(201401760) + name + StringTable.gw(201406665) + checked((int)Math.Round(Conversion.Int((double)done / (double)total * 100.0))).ToString() + StringTable.gw(201406665) + done.ToString() + StringTable.gw(201406665) + total.ToString());
		}
		else
		{
			Console.WriteLine(StringTable.gw(201401760) + name + StringTable.gw(201401787));
		}
	}
}
