/*
 * Activates a license key through DiagnosticRequest and reports a missing or invalid key as an
 * error.
 */
using System;
using App.Strings;

public class LicenseCommand : CommandBase
{
	public override CommandParameter GetParameter()
	{
		return DiagnosticRequest.GetLicenseParameter();
	}

	public override void Run(string[] args)
	{
		// Joins all arguments into one key, so a key split across arguments is rebuilt; no
		// arguments gives null.
		string key = args != null && args.Length != 0 ? string.Join(StringTable.Text73(), args) : null;
		try
		{
			if (string.IsNullOrEmpty(key))
			{
				throw new Exception(StringTable.Text159());
			}
			if (!PathValidator2.IsValidKey(key))
			{
				throw new Exception(StringTable.Text160());
			}
			DiagnosticRequest.Activate(key);
		}
		catch (Exception ex)
		{
			ConsoleWriter.WriteError(ex);
			Finish(false);
		}
	}
}
