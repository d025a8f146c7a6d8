/*
 * Resets the service by killing a running product process, stopping the services, deleting the
 * current database file, and starting the services again in reverse order. The RmServiceName
 * service is included only when ConsoleMode2.IsWix() is true. Afterwards it tests every connection
 * that is not restore-only. Any exception from these steps is printed and rethrown.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using App.Strings;

public class ServiceResetCommand : CommandBase
{
	public override void Run(string[] args)
	{
		var options = ProductSettings.GetOptions();

		try
		{
			// Only the first process matching the product process name is killed, and WaitForExit
			// holds until it has gone before any service is touched.
			var process = Process.
				GetProcessesByName(PathHelper.GetProcessName(options.ProductName)).
				FirstOrDefault();

			if (process != null)
			{
				process.Kill();
				process.WaitForExit();
			}

			if (ConsoleMode2.IsWix())
			{
				ChangeService(options.RmServiceName);
			}
			ChangeService(options.ServiceName);

			// Deletion sits after both stops and before both starts, so the file is removed while
			// the services are stopped.
			PathValidator.DeleteFile(options.CurrentDatabaseFilePath);

			StartService(options.ServiceName);
			
			if (ConsoleMode2.IsWix())
			{
				StartService(options.RmServiceName);
			}

			// Restore-only connections are skipped; each other connection is tested against the
			// same database path.
			foreach (var conn in options.GetConnections())
			{
				if (conn.IsRestoreOnly)
					continue;

				new ConnectionTester(conn, options.CurrentDatabaseFilePath).Run(null, null, false);
			}
		}
		catch (Exception ex)
		{
			ConsoleWriter.WriteError(ex);
			throw;
		}
	}

	/// <summary>
	/// Stops the service and waits with no time limit. Any InvalidOperationException other than the
	/// already-stopped code is printed and rethrown, which aborts the reset.
	/// </summary>
	private void ChangeService(string serviceName)
	{
		try
		{
			using (var sc = new ServiceController(serviceName))
			{
				sc.Stop();
				// WaitForStatus blocks until the service is stopped; only InvalidOperationException
				// is caught below.
				sc.WaitForStatus(ServiceControllerStatus.Stopped);
			}
		}
		catch (InvalidOperationException e)
		{
			var win32Exception = e.InnerException as System.ComponentModel.Win32Exception;
			if (win32Exception == null || win32Exception.NativeErrorCode != 1062) // service was stopped before
			{
				ConsoleWriter.WriteError(e);
				throw;
			}
		}
	}

	/// <summary>
	/// Waits up to 1000 ms for Running. A timeout or an InvalidOperationException is only logged,
	/// so the reset goes on to test connections even if the service did not start.
	/// </summary>
	private void StartService(string serviceName)
	{
		try
		{
			using (var sc = new ServiceController(serviceName))
			{
				sc.Start();
				sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(1000));
			}
		}
		catch (InvalidOperationException e)
		{
			var win32Exception = e.InnerException as System.ComponentModel.Win32Exception;
			if (win32Exception == null || win32Exception.NativeErrorCode != 1056) // service was started before
				AppLog.LogError(e);
		}
		catch (System.ServiceProcess.TimeoutException e)
		{
			AppLog.LogError(e);
		}
	}

	public override CommandParameter GetParameter()
	{
		var takeoverParameter = new CommandParameter(StringTable.Text199(), StringTable.Text200());
		takeoverParameter.SetRequestCredentials(false);
		return takeoverParameter;
	}
}
