/*
 * Runs stored PowerShell definitions against a single Windows asset over a remote session and
 * stores each script's output as per-column result rows. Process wraps the work in a database
 * context. SaveAssetPowershellResults picks the definitions that are due, prepares one PowerShell
 * instance with target variables, and tries saved credentials until each script returns output.
 * InvokePowershellScript replaces an asset's old results only when new output arrives. Scan
 * outcomes are written as asset error rows. Each helper clears the instance's command list after
 * use, so the next AddScript starts a new pipeline on the same runspace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using Ralvorix.EF.Toolkit;
using PrineMex.DL;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Powershell;
using PrineMex.Domain.Softwares;
using PrineMex.IBL.Powershell;
using PrineMex.IDL;
using PrineMex.IDL.Powershell;
using PrineMex.IDL.Softwares;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using System.Net;

namespace PrineMex.BL.Powershell
{
	public class PowershellManager : IPowershellManager
	{
		private readonly IPowershellDefinitionRepository _powershellDefinitionRepository;

		private readonly IPowershellResultRepository _powershellResultRepository;

		private readonly IAssetRepository _assetRepository;

		private readonly IAssetErrorRepository _assetErrorRepository;

		private readonly ISoftwareRepository _softwareRepository;

		private readonly IPowershellResultLastscanRepository _powershellResultLastScanRepository;

		/// <summary>
		/// Minimum number of days between two runs of the same definition on one asset; zero
		/// disables the check.
		/// </summary>
		private readonly int waitTimeDays;

		public PowershellManager(int waitTimeDays)
		{
			_powershellDefinitionRepository = RepositoryBuilder.GetRepository<IPowershellDefinitionRepository>();
			_powershellResultRepository = RepositoryBuilder.GetRepository<IPowershellResultRepository>();
			_assetRepository = RepositoryBuilder.GetRepository<IAssetRepository>();
			_assetErrorRepository = RepositoryBuilder.GetRepository<IAssetErrorRepository>();
			_softwareRepository = RepositoryBuilder.GetRepository<ISoftwareRepository>();
			_powershellResultLastScanRepository = RepositoryBuilder.GetRepository<IPowershellResultLastscanRepository>();
			this.waitTimeDays = waitTimeDays;
		}

		public void Process(string assetUnique, List<SystemCredential> credentials, IDateTimeService dateTimeService, IDbContext dbContext = null)
		{
			// All repository work in this pass uses the manager's context, and changes are saved
			// only after the whole asset has been processed.
			ContextManager contextManager = new ContextManager(new DbContextFactory(), dbContext, null, 45, "PowershellManager.Process", "PowershellManager.cs");
			try
			{
				SaveAssetPowershellResults(assetUnique, credentials, contextManager.Context, dateTimeService);
				contextManager.SaveChanges();
			}
			finally
			{
				((IDisposable)contextManager)?.Dispose();
			}
		}

		private void SaveAssetPowershellResults(string assetUnique, List<SystemCredential> credentials, IDbContext context, IDateTimeService dateTimeService)
		{
			Asset assetByAssetUnique = _assetRepository.GetAssetByAssetUnique(assetUnique, context, false);
			// Assets without an IP address, or with no software row flagged IsWinAgentInstalled,
			// are skipped without logging.
			if (assetByAssetUnique != null && !string.IsNullOrEmpty(assetByAssetUnique.IPAddress) && GetIfAssetAlreadyScanned(assetByAssetUnique.Id, context))
			{
				string logMessage = "SaveAssetPowershellResults: Processing " + assetByAssetUnique.AssetName;
				Log(logMessage, null, LogLevel.Debug);
				List<PowershellResult> powershellResultsByAssetId = _powershellResultRepository.GetPowershellResultsByAssetId(assetByAssetUnique.Id, context);
				IList<PowershellResultLastscan> lastScansByAssetId = _powershellResultLastScanRepository.GetLastScansByAssetId(assetByAssetUnique.Id, context);
				// Definitions with no column definitions are dropped here, because
				// AddPowershellLogResults would create no rows for them.
				List<PowershellDefinition> list = (from p in _powershellDefinitionRepository.GetPowershellDefinitions((int)assetByAssetUnique.Assettype, context)
				where p.PowershellColumnDefinitions.Count > 0
				select p).ToList();
				if (list.Count > 0)
				{
					DateTime start = dateTimeService.GetDatabaseDateTime();
					// A definition is skipped if it has a last-scan entry within the window.
					// Example: waitTimeDays 7, start on day 10, last scan on day 5: 5 >= 3, so it
					// is skipped. A null last-scan list keeps every definition.
					List<PowershellDefinition> source = ((waitTimeDays == 0) ? list : list.Where(delegate(PowershellDefinition p)
					{
						if (lastScansByAssetId == null)
						{
							return true;
						}
						return !lastScansByAssetId.Any((PowershellResultLastscan n) => n.PowershellDefinitionId == p.PowershellDefinitionId && n.LastScan >= start.AddDays(-waitTimeDays));
					}).ToList());
					if (source.Count > 0)
					{
						PowerShell powerShell = PowerShell.Create();
						try
						{
							if (string.IsNullOrEmpty(assetByAssetUnique.FQDN))
							{
								try
								{
									// A failed reverse lookup is ignored. FQDN then stays empty
									// and fails the dot check below.
									assetByAssetUnique.FQDN = Dns.GetHostEntry(assetByAssetUnique.IPAddress).HostName;
								}
								catch
								{
								}
							}
							powerShell.Runspace.SessionStateProxy.SetVariable("RemoteTarget", assetByAssetUnique.FQDN);
							// Split with a limit of two, so "srv01.corp.local" gives ComputerName
							// "srv01" and Domain "corp.local". A null FQDN gives an empty array,
							// and a name without a dot gives one part.
							string[] hostParts = assetByAssetUnique.FQDN?.Split('.', 2) ?? new string[0];
							powerShell.Runspace.SessionStateProxy.SetVariable("ComputerName", (hostParts.Length != 0) ? hostParts[0] : string.Empty);
							powerShell.Runspace.SessionStateProxy.SetVariable("Domain", (hostParts.Length > 1) ? hostParts[1] : string.Empty);
							if (hostParts.Length > 1)
							{
								List<int> matchedDefinitionIds = new List<int>();
								List<string> errors = new List<string>();
								// Captured before any script runs. These messages are reported
								// only when no definition matches at all.
								List<string> list2 = GetAllErrors(powerShell);
								List<string> list3 = new List<string>();
								List<string> allInvalidCredentials = new List<string>();
								// Remembers the first credential that produced output. Later
								// definitions try the current session state first and only search
								// the credential list again if that attempt fails.
								SystemCredential systemCredential = null;
								foreach (PowershellDefinition item in source)
								{
									DateTime start2 = dateTimeService.GetDatabaseDateTime();
									Log("Process: Scanning " + item.Name + "...", null, LogLevel.Debug);
									try
									{
										string text = FixPowershellScriptReference(item.Content);
										bool flag = InvokePowershellScript(powerShell, item, text, assetByAssetUnique.Id, powershellResultsByAssetId, dateTimeService, start2, out errors, context);
										if (systemCredential != null && flag)
										{
											matchedDefinitionIds.Add(item.PowershellDefinitionId);
										}
										else
										{
											foreach (SystemCredential systemCredential2 in credentials)
											{
												// Skips the credential already remembered, comparing
												// username and password, and any credential missing
												// either value.
												if (systemCredential == null || systemCredential.Password != systemCredential2.Password || systemCredential.Username != systemCredential2.Username)
												{
													if (!string.IsNullOrEmpty(systemCredential2.Username) && !string.IsNullOrEmpty(systemCredential2.Password))
													{
														Log("Process: Testing " + systemCredential2.Name + "...", null, LogLevel.Debug);
														allInvalidCredentials.AddRange(TestPowershellCredential(powerShell, systemCredential2.Username, systemCredential2.Password));
														if (InvokePowershellScript(powerShell, item, text, assetByAssetUnique.Id, powershellResultsByAssetId, dateTimeService, start2, out errors, context))
														{
															systemCredential = systemCredential2;
															matchedDefinitionIds.Add(item.PowershellDefinitionId);
															break;
														}
														// Errors from each failed credential attempt are
														// kept. The out list is replaced by every
														// InvokePowershellScript call.
														if (errors.Count > 0)
														{
															list3.AddRange(errors);
														}
														errors.Clear();
													}
												}
											}
										}
									}
									catch (Exception ex)
									{
										Log("Process: An error occurred while scanning: " + ex.Message, null, LogLevel.Debug);
									}
								}
								((IContext)context).SaveChanges();
								allInvalidCredentials = allInvalidCredentials.Distinct().ToList();
								list3 = list3.Distinct().ToList();
								if (list3.Count > 0)
								{
									// Script error text is stored as a Windows_PowershellError
									// row. AddAssetError removes only timeout and scan-error rows,
									// so this row can exist alongside the scan-error row added
									// below.
									AddAssetError(assetByAssetUnique.Id, credentials, AssetErrorType.Windows_PowershellError, list3);
								}
								// When every due definition matches, old timeout and scan errors
								// for the asset are cleared. When none match, the startup errors
								// and credential failures are reported. In all other cases, the
								// names of the definitions that failed are listed.
								if (matchedDefinitionIds.Count == source.Count)
								{
									_assetErrorRepository.RemoveBy((AssetError a) => a.AssetId == assetByAssetUnique.Id && ((int)a.Errortype == (int)AssetErrorType.Windows_PowershellScanTimeout || (int)a.Errortype == (int)AssetErrorType.Windows_PowershellScanError), context);
									((IContext)context).SaveChanges();
								}
								else if (matchedDefinitionIds.Count == 0)
								{
									AddAssetError(assetByAssetUnique.Id, credentials, AssetErrorType.Windows_PowershellScanError, list2.Concat(allInvalidCredentials).ToList());
								}
								else
								{
									AddAssetError(assetByAssetUnique.Id, credentials, AssetErrorType.Windows_PowershellScanError, new List<string> { "The following powershell scripts have failed (or none of the Powershell definitions have a file-reference):" }.Concat(from p in source.Where((PowershellDefinition definition) => !matchedDefinitionIds.Contains(definition.PowershellDefinitionId))
										select p.Name).ToList());
								}
								// Runs only on the path that used the session. The PowerShell
								// instance itself is disposed in the finally block on every path.
								DisposePowerShellEnvironment(powerShell);
							}
							else
							{
								Log("SaveAssetPowershellResults: Invalid FQDN-format of host: ", null, LogLevel.Debug);
							}
						}
						finally
						{
							if (powerShell != null)
							{
								((IDisposable)powerShell).Dispose();
							}
						}
					}
					else
					{
						Log("SaveAssetPowershellResults: None of the definitions can be run again yet.", null, LogLevel.Debug);
					}
				}
				else
				{
					Log("SaveAssetPowershellResults: No definitions applicable.", null, LogLevel.Debug);
				}
				Log("SaveAssetPowershellResults: Finished processing " + assetByAssetUnique.AssetName + ".", null, LogLevel.Debug);
			}
		}

		/// <summary>
		/// Reads the current $Error contents as member value strings, then runs a series of
		/// clearing and Set-Variable commands. Each command goes through ExecutePowershell, which
		/// swallows exceptions. Returns the distinct error records left in the error stream
		/// afterwards.
		/// </summary>
		private List<string> GetAllErrors(PowerShell powerShell)
		{
			List<string> list = new List<string>();
			List<string> list2 = new List<string>();
			powerShell.AddScript("$Error");
			List<PSObject> list3 = new List<PSObject>();
			try
			{
				list3 = powerShell.Invoke().ToList();
			}
			catch (Exception ex)
			{
				Log("GetAllErrors: Exception while getting old errors '" + ex.Message, ex, LogLevel.Debug);
			}
			if (list3.Count > 0)
			{
				// Only the members of the first output object are read. The next checks compare
				// these strings against "$Error" and "Error" to decide which Set-Variable commands
				// run.
				foreach (PSMemberInfo member in list3[0].Members)
				{
					list.Add(member.Value.ToString());
				}
			}
			powerShell.Streams.Error.Clear();
			powerShell.Commands.Clear();
			ExecutePowershell(powerShell, "$Error.Clear();");
			if (!list.Contains("$Error"))
			{
				ExecutePowershell(powerShell, "Set-Variable $Error -Option ReadOnly -Scope Global");
			}
			if (!list.Contains("Error"))
			{
				ExecutePowershell(powerShell, "Set-Variable Error -Option ReadOnly -Scope Global");
			}
			ExecutePowershell(powerShell, "Clear-Variable -Name Error -Scope Global");
			foreach (ErrorRecord error in powerShell.Streams.Error)
			{
				// These two exact messages are never reported.
				if (error.ToString() != "Cannot index into a null array." && error.ToString() != " --> Property 'Json' is not defined.")
				{
					Log("GetAllErrors: Registered '" + error?.ToString(), null, LogLevel.Debug);
					list2.Add(error.ToString());
				}
			}
			powerShell.Streams.Error.Clear();
			powerShell.Commands.Clear();
			return list2.Distinct().ToList();
		}

		/// <summary>
		/// Passes the credential through the TestUsername and TestPassword variables. Every error
		/// record left after Test-Credentials counts as an invalid-credential message. The error
		/// stream is cleared afterwards so the next script starts with no errors.
		/// </summary>
		private List<string> TestPowershellCredential(PowerShell powerShell, string username, string password)
		{
			List<string> list = new List<string>();
			powerShell.Runspace.SessionStateProxy.SetVariable("TestUsername", username);
			powerShell.Runspace.SessionStateProxy.SetVariable("TestPassword", password);
			ExecutePowershell(powerShell, "Test-Credentials");
			foreach (ErrorRecord item in powerShell.Streams.Error)
			{
				// Logs the whole joined error stream once for each record in it.
				Log("PowershellTestCredentials: Credentials were not valid:$Error(" + string.Join(Environment.NewLine, powerShell.Streams.Error) + ")", null, LogLevel.Warn);
				list.Add(item.ToString());
			}
			powerShell.Streams.Error.Clear();
			powerShell.Commands.Clear();
			return list.Distinct().ToList();
		}

		private void DisposePowerShellEnvironment(PowerShell powerShell)
		{
			ExecutePowershell(powerShell, "Remove-PSSession $session");
		}

		/// <summary>
		/// Exceptions are logged and ignored. Clearing Commands is required, because AddScript
		/// otherwise appends to the previous pipeline and the next Invoke would rerun earlier
		/// scripts.
		/// </summary>
		private void ExecutePowershell(PowerShell powerShell, string powershellScript)
		{
			powerShell.AddScript(powershellScript);
			try
			{
				powerShell.Invoke();
			}
			catch (Exception ex)
			{
				Log("Removing failed:" + powershellScript, ex, LogLevel.Debug);
			}
			powerShell.Commands.Clear();
		}

		/// <summary>
		/// Returns true only if the software list is non-null, non-empty, and contains at least one
		/// entry with IsWinAgentInstalled. Both null and empty lists return false.
		/// </summary>
		private bool GetIfAssetAlreadyScanned(int assetId, IDbContext dbContext)
		{
			bool result = false;
			IList<PrineMex.Domain.Softwares.Software> softwareAndUnisByAssetId = _softwareRepository.GetSoftwareAndUnisByAssetId(assetId, dbContext);
			if (softwareAndUnisByAssetId != null)
			{
				Log("GetIfAssetAlreadyScanned: Found " + assetId + " : " + softwareAndUnisByAssetId.Count + " results.", null, LogLevel.Debug);
				if (softwareAndUnisByAssetId.Count > 0)
				{
					result = softwareAndUnisByAssetId.Any((PrineMex.Domain.Softwares.Software w) => w.IsWinAgentInstalled);
					Log("GetIfAssetAlreadyScanned: Found " + assetId + " has winAgent installed: " + result, null, LogLevel.Debug);
				}
			}
			else
			{
				Log("GetIfAssetAlreadyScanned: Found " + assetId + " : no softwares (null).", null, LogLevel.Debug);
			}
			return result;
		}

		private static string FixPowershellScriptReference(string powershellScript)
		{
			string text = powershellScript;
			// The path is built from the content text after the marker, and when no such file exists the
			// content is returned unchanged as script text.
			if (text.Contains("PowershellScript:"))
			{
				// Everything after the first marker, trimmed, is the relative file name. For
				// example, "PowershellScript: inventory.ps1" resolves to
				// BaseDirectory\Windows\PowershellScripts\inventory.ps1.
				string text2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Windows\\PowershellScripts", text.Substring(text.IndexOf("PowershellScript:") + "PowershellScript:".Length).Trim());
				if (File.Exists(text2))
				{
					text = File.ReadAllText(text2);
				}
			}
			return text;
		}

		/// <summary>
		/// Replaces the asset's timeout and scan-error rows with one new row whose text is the
		/// messages joined by newlines. These two calls do not receive the caller's context.
		/// </summary>
		private void AddAssetError(int assetId, List<SystemCredential> credentials, AssetErrorType assettype, List<string> errorContent)
		{
			AssetError assetError = new AssetError
			{
				AssetId = assetId,
				Errortype = assettype,
				ErrorText = string.Join(Environment.NewLine, errorContent)
			};
			_assetErrorRepository.RemoveBy((AssetError a) => a.AssetId == assetId && ((int)a.Errortype == (int)AssetErrorType.Windows_PowershellScanTimeout || (int)a.Errortype == (int)AssetErrorType.Windows_PowershellScanError));
			_assetErrorRepository.Add(assetError);
		}

		/// <summary>
		/// With one column definition, each output object's ToString is stored. With several, each
		/// column is matched to an object member by exact name. Example: two objects and columns
		/// Name and Version give rows with RowIndex 1 and 2, two values each.
		/// </summary>
		private void AddPowershellLogResults(int assetId, List<PSObject> powershellScriptOutputs, PowershellDefinition definition, IDbContext context)
		{
			// RowIndex counts output objects, so all values of one object share one index.
			int num = 1;
			foreach (PSObject powershellScriptOutput in powershellScriptOutputs)
			{
				foreach (PowershellColumnDefinition col in definition.PowershellColumnDefinitions)
				{
					if (definition.PowershellColumnDefinitions.Count == 1)
					{
						PowershellResult entity = new PowershellResult
						{
							AssetId = assetId,
							PowershellColumnDefinitionId = col.PowershellColumnDefinitionId,
							Value = powershellScriptOutput.ToString(),
							RowIndex = num
						};
						_powershellResultRepository.Add(entity, context);
						continue;
					}
					// Objects missing a column's member get no row for that column.
					PSMemberInfo pSMemberInfo = powershellScriptOutput.Members.FirstOrDefault((PSMemberInfo member) => member.Name == col.ColumnName);
					if (pSMemberInfo != null)
					{
						PowershellResult entity2 = new PowershellResult
						{
							AssetId = assetId,
							PowershellColumnDefinitionId = col.PowershellColumnDefinitionId,
							Value = pSMemberInfo.Value?.ToString(),
							RowIndex = num
						};
						_powershellResultRepository.Add(entity2, context);
					}
				}
				num++;
			}
		}

		/// <summary>
		/// Returns true only when the script produced at least one output object. In that case it
		/// writes the new rows, deletes the asset's previously loaded rows for this definition, and
		/// records the run time in the last-scan entry. Empty output or a failure leaves the old
		/// results in place.
		/// </summary>
		private bool InvokePowershellScript(PowerShell powerShell, PowershellDefinition definition, string powershellContent, int assetId, List<PowershellResult> existingAssetPowershellResults, IDateTimeService databaseDateTimeService, DateTime startScanning, out List<string> errors, IDbContext context)
		{
			errors = new List<string>();
			// The definition content is inserted verbatim into the remote script block. Failures
			// inside the try are rethrown as plain messages on the error stream, so they are
			// collected below rather than thrown from Invoke.
			powerShell.AddScript(@"
                $ErrorActionPreference = 'Stop'
                try {
                    $session = New-PSSession -ComputerName $RemoteTarget -Credential (New-Credential -User $Username -Pass $Password) -Authentication Negotiate -ErrorAction Stop
                    Invoke-Command -Session $session -ScriptBlock { " + powershellContent + @" }, $session
                } catch {
                    Write-Error $_.Exception.Message
                }
            ");
			List<PSObject> list = new List<PSObject>();
			try
			{
				// An exception from Invoke is only logged. The list stays empty, so the method
				// returns false.
				list = powerShell.Invoke().ToList();
			}
			catch (Exception ex)
			{
				Log("InvokePowershellScript: " + ex.Message, null, LogLevel.Debug);
			}
			Log("InvokePowershellScript: Output(count: " + list.Count + ")", null, LogLevel.Debug);
			if (powerShell.Streams.Error.Count > 0)
			{
				Log("InvokePowershellScript: Output-Error enumerating (count: " + powerShell.Streams.Error.Count + ")", null, LogLevel.Debug);
				foreach (ErrorRecord item in powerShell.Streams.Error.Distinct())
				{
					Log("InvokePowershellScript: Output-Error found " + item, null, LogLevel.Debug);
					errors.Add(item.ToString());
				}
			}
			// Streams and commands are cleared before the next attempt, so errors from one attempt
			// are never counted again for the next.
			powerShell.Streams.Error.Clear();
			powerShell.Commands.Clear();
			if (list != null)
			{
				Log("InvokePowershellScript: Output(count: " + list.Count + ")", null, LogLevel.Debug);
				if (list.Count > 0)
				{
					AddPowershellLogResults(assetId, list, definition, context);
					// Matches old rows by definition id from the list loaded at the start of the
					// pass. New rows are added first, so a failure here still leaves the new
					// output queued.
					foreach (PowershellResult item2 in existingAssetPowershellResults.Where((PowershellResult e) => e.PowershellDefinitionId == definition.PowershellDefinitionId).ToArray())
					{
						_powershellResultRepository.RemoveAndSave(item2, context);
					}
					// Stores elapsed milliseconds since the definition's scan started. For
					// example, a start of 10:00:00.000 and a database time of 10:00:02.500 give
					// 2500, which includes any earlier credential attempts for the same
					// definition.
					_powershellResultLastScanRepository.Replace(assetId, definition.PowershellDefinitionId, (databaseDateTimeService.GetDatabaseDateTime() - startScanning).TotalMilliseconds, context);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// All messages from this manager go to the Powershell log section.
		/// </summary>
		private static void Log(string message, Exception exc, LogLevel level)
		{
			Logger.LogSection(LogSection.Powershell, level, exc, message);
		}
	}
}
