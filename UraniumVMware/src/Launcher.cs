/*
 * Runs one command-line job against a virtual infrastructure server. After an external gate check,
 * it parses key/value arguments into static fields, connects a shared ConnectionContext session,
 * and dispatches on the operation value to backup, restore or one of two snapshot reports. Each
 * step reports failure by writing a numeric string into resultCode and text into errorMessage.
 * Backup also appends per-machine target paths to results. Before exiting, the session is
 * disconnected and the outcome is written through the one-string Decrypter overload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using CommonLogic.Const;
using CommonLogic.Components;


[StandardModule]
public sealed class Launcher
{
	private static string[] arguments;

	/// <summary>
	/// Shared session. Run creates it before dispatching, and BackupVirtualMachines reconnects
	/// through it on a retry.
	/// </summary>
	public static ConnectionContext Session = null;

	private static string host = string.Empty;

	private static string user = string.Empty;

	private static string password = string.Empty;

	private static string operation = string.Empty;

	private static string vmNames = string.Empty;

	private static string destination = string.Empty;

	/// <summary>
	/// The flags below hold raw option strings. CreateBackupJob and Run interpret them through IsOn
	/// or by comparing them directly with the default string.
	/// </summary>
	private static string flatCopy = StringTable.gw(201401800);

	private static string versions = StringTable.gw(201401792);

	private static string wait = StringTable.gw(201401800);

	private static string snapshot = StringTable.gw(201401792);

	private static string resetTracking = StringTable.gw(201401800);

	private static string cleanup = StringTable.gw(201401800);

	private static string changeTracking = StringTable.gw(201401800);

	private static string hostName = string.Empty;

	private static string diskList = string.Empty;

	/// <summary>
	/// Stays 0 when the option is absent or its value is not an integer.
	/// </summary>
	private static int generations = 0;

	private static IntPtr vim_service_ptr = IntPtr.Zero;

	private static string datastore = string.Empty;

	private static string hostRef = string.Empty;

	private static string parentRef = string.Empty;

	private static string results = string.Empty;

	/// <summary>
	/// Starts at the same string that Run treats as "no code recorded yet". Any other value blocks
	/// dispatch and selects the error form of the final report.
	/// </summary>
	private static string resultCode = StringTable.gw(201401800);

	private static string errorMessage = string.Empty;


	/// <summary>
	/// Walks the array as key/value pairs, stepping i by 2. Each key is matched by exact,
	/// case-sensitive comparison against the option names. A key that matches none is ignored, and
	/// a later duplicate key overwrites an earlier one.
	/// </summary>
	private static void Decrypter(string[] param)
	{
		int count = param.Length - 1;
		int i = 0;
		int num = count;
		for (i = 0; i <= num; i += 2)
		{
			// flag2 is always true, so each branch simply asks whether its comparison holds.
			bool flag2 = true;
			if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401816), false) == 0))
			{
				host = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401836), false) == 0))
			{
				user = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401855), false) == 0))
			{
				password = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401614), false) == 0))
			{
				operation = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401624), false) == 0))
			{
				versions = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401647), false) == 0))
			{
				wait = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401663), false) == 0))
			{
				snapshot = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401650), false) == 0))
			{
				resetTracking = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401665), false) == 0))
			{
				cleanup = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401687), false) == 0))
			{
				diskList = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401702), false) == 0))
			{
				datastore = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401715), false) == 0))
			{
				hostRef = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401501), false) == 0))
			{
				parentRef = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401518), false) == 0))
			{
				vmNames = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401535), false) == 0))
			{
				destination = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401545), false) == 0))
			{
				flatCopy = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401560), false) == 0))
			{
				changeTracking = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401583), false) == 0))
			{
				hostName = param[i + 1];
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401570), false) == 0))
			{
				try
				{
					// A non-numeric or out-of-range value falls back to 0 instead of aborting the
					// parse.
					generations = Convert.ToInt32(param[i + 1]);
				}
				catch (Exception)
				{
					generations = 0;
				}
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401358), false) == 0))
			{
				// Read as a 32-bit integer; Run later hands it to the snapshot reporters as their
				// notification window handle.
				vim_service_ptr = new IntPtr(Convert.ToInt32(param[i + 1]));
			}

			else if (flag2 == (Operators.CompareString(param[i], StringTable.gw(201401375), false) == 0) && Operators.CompareString(param[i + 1], StringTable.gw(201401792), false) == 0)
			{
				// Advanced logging is switched on only when the value equals the same string that
				// IsOn treats as on. Any other value leaves it unchanged.
				Logger.advancedLog = true;
			}
		}
	}
	/// <summary>
	/// Wraps args in a one-element object array and passes it to a method loaded through the
	/// resource cache. Run stops at once when the returned boolean is false, and a non-boolean
	/// result throws on the cast.
	/// </summary>
	private static bool doExternalTest(string[] args)
	{
		object[] array = new object[1];
		array[0] = args;
		return (bool)ResourceLoader.GetCache().asf(ResourceLoader.GetManifestStream(), "J%<8*]=PP_", array);
	}

	/// <summary>
	/// Exact, case-sensitive match against a single string. Anything else, including an empty
	/// string, counts as off.
	/// </summary>
	private static bool IsOn(string value)
	{
		return Operators.CompareString(value, StringTable.gw(201401792), false) == 0;
	}

	/// <summary>
	/// Copies the parsed options onto a new job. versions goes through Conversions.ToInteger, which
	/// throws for non-numeric text, and the host string is stored in serverThumbprint as it stands.
	/// </summary>
	private static VmBackupJob CreateBackupJob(string vmName, List<string> disks, bool useChangeTracking)
	{
		VmBackupJob job = new VmBackupJob(vmName, destination, disks, Conversions.ToInteger(versions));
		job.WaitForCompletion = IsOn(wait);
		job.UseSnapshot = IsOn(snapshot);
		job.RunCleanup = IsOn(cleanup);
		job.ResetChangeTracking = IsOn(resetTracking);
		job.UseFlatCopy = IsOn(flatCopy);
		job.UseChangeTracking = useChangeTracking;
		job.generations = generations;
		job.hostName = hostName;
		job.serverThumbprint = host;
		job.userName = user;
		job.password = password;
		return job;
	}

	private static void BackupVirtualMachines(bool useChangeTracking)
	{
		// Change tracking requires LicenseChecker's feature. Without it, code 24 is recorded and
		// no machine is processed.
		if (useChangeTracking && !LicenseChecker.HasLicenseFeature())
		{
			resultCode = Conversions.ToString(24);
			return;
		}
		FileLogger.Log(StringTable.gw(201402321));
		// vmNames is a ';'-separated list processed in order. An empty list still yields one pass
		// with an empty name.
		foreach (string vmName in vmNames.Split(new char[] { ';' }))
		{
			Logger.message(StringTable.gw(201402347) + vmName, default(ServiceEvent), string.Empty);
			List<string> disks = new List<string>();
			// diskList is a flat ';'-separated list of machine/disk pairs. For example,
			// "vmA;d1;vmB;d2;vmA;d3" gives vmA the disks d1 and d3, and vmB the disk d2.
			string[] diskPairs = diskList.Split(new char[] { ';' });
			for (int i = 0; i <= diskPairs.Length - 1; i += 2)
			{
				if (Operators.CompareString(diskPairs[i], vmName, false) == 0)
				{
					disks.Add(diskPairs[i + 1]);
				}
			}
			VmBackupJob job = CreateBackupJob(vmName, disks, useChangeTracking);
			bool done = false;
			// Allows exactly one retry per machine, and only after an EmptyException.
			bool retried = false;
			while (!done)
			{
				try
				{
					job.RunBackup();
					done = true;
					// Entries after the first are preceded by a separator. Each entry is the
					// machine name, a fixed divider and the job's target path.
					if (Operators.CompareString(results, string.Empty, false) != 0)
					{
						results += StringTable.gw(201404368);
					}
					results = results + vmName + StringTable.gw(201402355) + job.BuildTargetPath();
				}
				catch (CancelledException)
				{
					// Cancellation records -1, which the check after this loop uses to skip the
					// remaining machines.
					resultCode = Conversions.ToString(-1);
					done = true;
				}
				catch (BackupException ex)
				{
					resultCode = Conversions.ToString(ex.afr);
					errorMessage = ex.Message;
					done = true;
				}
				catch (EmptyException ex)
				{
					// A second EmptyException for the same machine gives up with code 100.
					if (retried)
					{
						resultCode = Conversions.ToString(100);
						errorMessage = ex.Message;
						done = true;
					}
					else
					{
						retried = true;
						done = false;
						try
						{
							// Reconnects the shared session and builds a new job with
							// ResetTracking set, so the retry does not reuse the failed job. A
							// failed reconnect ends the attempt with code 100.
							Session.Connection.ass();
							job = CreateBackupJob(vmName, disks, useChangeTracking);
							job.ResetTracking = true;
						}
						catch (Exception reconnectEx)
						{
							resultCode = Conversions.ToString(100);
							errorMessage = reconnectEx.Message;
							done = true;
						}
					}
				}
				catch (Exception ex)
				{
					resultCode = Conversions.ToString(100);
					errorMessage = ex.Message;
					done = true;
				}
			}
			// Other failures leave their code in resultCode and move on to the next machine, so a
			// later success does not clear an earlier error. Only -1 ends the loop.
			if (Conversions.ToDouble(resultCode) == -1.0)
			{
				break;
			}
		}
	}

	private static void RestoreVirtualMachine(bool useChangeTracking)
	{
		if (useChangeTracking && !LicenseChecker.HasLicenseFeature())
		{
			resultCode = Conversions.ToString(24);
			return;
		}
		FileLogger.Log(StringTable.gw(201402123));
		VmReferences references = new VmReferences();
		// hostRef, parentRef and datastore each hold two ';'-separated parts: the first fills the
		// *RefValue field and the second the typed reference's Value. A value without ';' makes
		// index [1] throw, and because this is outside the try below, the exception leaves Run.
		references.HostRefValue = hostRef.Split(new char[] { ';' })[0];
		references.HostRef.type = StringTable.gw(201402404);
		references.HostRef.Value = hostRef.Split(new char[] { ';' })[1];
		references.ParentRefValue = parentRef.Split(new char[] { ';' })[0];
		references.ParentRef.type = StringTable.gw(201402420);
		references.ParentRef.Value = parentRef.Split(new char[] { ';' })[1];
		references.DatastoreRefValue = datastore.Split(new char[] { ';' })[0];
		references.DatastoreRef.type = StringTable.gw(201403122);
		references.DatastoreRef.Value = datastore.Split(new char[] { ';' })[1];
		// Other parsed options are reused as restore metadata, unchanged.
		references.Description = vmNames;
		references.Uuid = hostName;
		references.InstanceUuid = host;
		references.Guid = user;
		references.Annotation = password;
		// The restore name is the part of vmNames after its last '/'. For example, "dc/vm/web01"
		// gives "web01"; a name with no '/' is used whole, because LastIndexOf returns -1 and -1 +
		// 1 is 0.
		VmRestoreJob restore = new VmRestoreJob(vmNames.Substring(vmNames.LastIndexOf('/') + 1), destination);
		try
		{
			restore.ExecuteRestore(references);
		}
		catch (CancelledException)
		{
			resultCode = Conversions.ToString(-1);
		}
		catch (ServiceException ex)
		{
			// ServiceException supplies its own code; any other exception maps to 100.
			resultCode = Conversions.ToString(ex.errorCode);
			errorMessage = ex.Message;
		}
		catch (Exception ex)
		{
			resultCode = Conversions.ToString(100);
			errorMessage = ex.Message;
		}
	}

	[STAThread()]
	public static void Run(string[] args)
	{
		// When the gate check fails, nothing runs at all, including the final report and
		// Environment.Exit.
		if (!doExternalTest(args))
		{
			return;
		}
		// Removes three files from the program directory before any work. File.Delete does not
		// fail when a file is absent.
		File.Delete(AppDomain.CurrentDomain.BaseDirectory + StringTable.gw(201402994));
		File.Delete(AppDomain.CurrentDomain.BaseDirectory + StringTable.gw(201403294));
		File.Delete(AppDomain.CurrentDomain.BaseDirectory + StringTable.gw(201406625));
		Decrypter(arguments);
		Session = new ConnectionContext();
		// The connection address wraps host between a fixed prefix and suffix.
		Session.Connection.ry = StringTable.gw(201401410) + host + StringTable.gw(201401427);
		Session.Connection.rz = user;
		Session.Connection.sa = password;
		try
		{
			FileLogger.Log(StringTable.gw(201401444) + host);
			// The log line after the connect also queries the server's about information, so a
			// failure in either call lands in the catch.
			Session.Connection.ass();
			FileLogger.Log(StringTable.gw(201401465) + host + StringTable.gw(201406665) + Session.Connection.asq().about.fullName);
		}
		catch (Exception ex)
		{
			Logger.error(StringTable.gw(201401458) + ex.Message, default(ServiceEvent), string.Empty);
			string text;
			try
			{
				// Takes the first character of the API version; for example, "6.7" gives "6". If
				// the server information cannot be read, the version counts as 0.
				text = Conversions.ToString(Session.Connection.asq().about.apiVersion[0]);
			}
			catch (Exception)
			{
				text = Conversions.ToString(0);
			}
			// Before Windows Vista, with an API version of 5 or more, the report names the
			// unsupported-OS error kind; otherwise it uses code 5.
			if (!MachineInfo.IsWindowsVistaOrGreater(false) && Conversion.Val(text) >= 5.0)
			{
				Decrypter(StringTable.gw(201401417) + RuntimeFlags.ErrorKind.UnsupportedOperatingSystem.ToString() + StringTable.gw(201406665) + ex.Message);
			}
			else
			{
				Decrypter(StringTable.gw(201401417) + Conversions.ToString(5) + StringTable.gw(201406665) + ex.Message);
			}
			// Returns without the disconnect, the stop signal and the Environment.Exit that follow
			// on the normal path.
			return;
		}
		// Any change-tracking value other than the default requires a host name (code 18) and a
		// 64-bit process (code 19). When both checks fail, 19 overwrites 18.
		if (Operators.CompareString(changeTracking, StringTable.gw(201401800), false) != 0 && hostName.Length == 0)
		{
			resultCode = Conversions.ToString(18);
		}
		if (Operators.CompareString(changeTracking, StringTable.gw(201401800), false) != 0 && !Environment.Is64BitProcess)
		{
			resultCode = Conversions.ToString(19);
		}
		// Operations run only if neither check above recorded a code. An operation value matching
		// none of the four names does nothing and is reported without an error.
		if (Operators.CompareString(resultCode, StringTable.gw(201401800), false) == 0)
		{
			bool useChangeTracking = IsOn(changeTracking);
			string mode = operation;
			if (Operators.CompareString(mode, StringTable.gw(201402259), false) == 0)
			{
				BackupVirtualMachines(useChangeTracking);
			}
			else if (Operators.CompareString(mode, StringTable.gw(201402278), false) == 0)
			{
				RestoreVirtualMachine(useChangeTracking);
			}
			else if (Operators.CompareString(mode, StringTable.gw(201402292), false) == 0)
			{
				SnapshotReporter reporter = new SnapshotReporter();
				if (vim_service_ptr != IntPtr.Zero)
				{
					// A non-zero handle from the arguments is passed on; otherwise the reporter
					// keeps its own default.
					reporter.NotifyWindowHandle = vim_service_ptr;
				}
				try
				{
					reporter.WriteSnapshotReport();
				}
				catch (Exception ex)
				{
					// Each report has its own failure code: 51 here and 61 for the tree report.
					resultCode = Conversions.ToString(51);
					errorMessage = ex.Message;
				}
			}
			else if (Operators.CompareString(mode, StringTable.gw(201402311), false) == 0)
			{
				SnapshotReporter reporter = new SnapshotReporter();
				if (vim_service_ptr != IntPtr.Zero)
				{
					reporter.NotifyWindowHandle = vim_service_ptr;
				}
				try
				{
					reporter.WriteSnapshotTrees();
				}
				catch (Exception ex)
				{
					resultCode = Conversions.ToString(61);
					errorMessage = ex.Message;
				}
			}
		}
		// Disconnects only when sc() returns 0, and any error from the disconnect is ignored.
		if (Convert.ToInt32(Session.Connection.sc()) == 0)
		{
			FileLogger.Log(StringTable.gw(201402141) + host);
			try
			{
				Session.Connection.ast();
			}
			catch (Exception)
			{
			}
		}
		// The report takes one of three forms: the default code with results, one other specific
		// code with results, or the code followed by errorMessage and results.
		string code = resultCode;
		if (Operators.CompareString(code, StringTable.gw(201401800), false) == 0)
		{
			Decrypter(StringTable.gw(201402153) + results);
		}
		else if (Operators.CompareString(code, StringTable.gw(201402134), false) == 0)
		{
			Decrypter(StringTable.gw(201402146) + results);
		}
		else
		{
			Decrypter(StringTable.gw(201401417) + resultCode + StringTable.gw(201406665) + errorMessage + StringTable.gw(201406665) + results);
		}
		// Signals FileSignalWaiter to stop, then exits with code 0 in every case. The outcome is
		// therefore available only from the logged report.
		FileSignalWaiter.StopRequested = true;
		Environment.Exit(0);
	}


	/// <summary>
	/// Writes one line to the file log, then blocks for 2000 ms on every call.
	/// </summary>
	private static void Decrypter(string a)
	{
		FileLogger.Log(a);
		System.Threading.Thread.Sleep(2000);
	}
}
