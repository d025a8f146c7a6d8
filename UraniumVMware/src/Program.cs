using System;

/// <summary>
/// The entry point hands the command-line arguments straight to Launcher.
/// </summary>
internal static class Program
{
	[STAThread]
	private static void Main(string[] args)
	{
		Launcher.Run(args);
	}
}
