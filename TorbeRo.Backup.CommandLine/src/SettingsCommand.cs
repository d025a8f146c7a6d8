/*
 * Implements the settings console command. PrepareRun registers the CommandParameter options: some
 * appear only when advancedOptions is set, and the product option appears only on an Mbs build
 * with more than one available product. RunCommand then applies whichever options were used.
 * RunWithOptions sets advancedOptions before handing the arguments to Run, and PrepareRun,
 * OnPreRun and RunCommand all read that flag, so an advanced field exists exactly when it is later
 * read. The fixProduct, silent-operation and log4net options are exclusive modes that bypass
 * everything else. Otherwise each used option writes into EngineSettings or LicenseData, and the
 * configuration is saved at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.DBUtils.Archive.GenerationDb;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.VM;
using TorbeRo.Base;

/// <summary>
/// The option fields start null and are assigned by PrepareRun. Code that reads an option created
/// only under a condition must check that same condition first.
/// </summary>
public class SettingsCommand : CommandBase
{
	/// <summary>
	/// Stays null unless PrepareRun creates it, which is why RunCommand tests it for null before
	/// calling IsUsed.
	/// </summary>
	private CommandParameter optProduct;
	/// <summary>
	/// This and the other advanced-only options are null when advancedOptions is false. RunCommand
	/// touches them only inside an advancedOptions check.
	/// </summary>
	private CommandParameter optBandwidth;
	private CommandParameter optProxyMode;
	private CommandParameter optProxyHost;
	private CommandParameter optProxyPort;
	private CommandParameter optProxyAuthentication;
	private CommandParameter optProxyDomain;
	private CommandParameter optProxyUser;
	private CommandParameter optProxyPassword;
	private CommandParameter optUploadChunkSize;
	private CommandParameter optTransfers;
	private CommandParameter optPlanDefaultRetentionTime;
	private CommandParameter optPlanRetentionDelay;
	private CommandParameter optPlanDefaultRetentionNumber;
	private CommandParameter optHistoryDefaultRetentionTime;
	private CommandParameter optHistoryDefaultRetentionNumber;
	private CommandParameter optLoggingLevel;
	private CommandParameter optSilentOperation;
	private CommandParameter optDatabaseFolder;
	/// <summary>
	/// Always constructed, but added to ParameterList only on an IsMSSQL build. RunCommand calls
	/// IsUsed on it without a null check, so it must never be left unassigned.
	/// </summary>
	private CommandParameter optMSSQLDatabaseRemoteFolder;
	private CommandParameter optDefaultConnection;
	private CommandParameter log4netConfig;
	/// <summary>
	/// Hidden option. When used, it also makes CheckMasterPassword succeed without asking, and
	/// RunCommand then handles nothing else.
	/// </summary>
	private CommandParameter fixProduct;
	private CommandParameter optSSLValidation;
	private CommandParameter optLaunchRM;
	private CommandParameter optUpgradeVMware;
	/// <summary>
	/// Set only by RunWithOptions. It decides both which options PrepareRun registers and which
	/// ones RunCommand processes.
	/// </summary>
	private bool advancedOptions;

	#region overrides

	public override CommandParameter GetParameter()
	{
		// Describes the command itself for help output: its description, its syntax and two remark
		// lines.
		CommandParameter set = new CommandParameter(StringTable.CommandSettingsDescription(), StringTable.CommandSettingsSyntax());
		set.Remarks().Add(StringTable.LoadString622());
		set.Remarks().Add(StringTable.SettingsCommandHelpCommand());
		return set;
	}

	/// <summary>
	/// Predicate for FirstOrDefault in RunCommand. A product matches when IsAvailable is true and
	/// its name equals the product option's value, ignoring case. It dereferences optProduct, so it
	/// must only run when that option exists.
	/// </summary>
	private bool IsCompatibleProduct(ProductInfo arg)
	{
		return arg.IsAvailable()
			&& string.Compare(optProduct.GetValue(), arg.GetProductName(), StringComparison.OrdinalIgnoreCase) == 0;
	}

	protected override void PrepareRun()
	{
		// Offering a product choice needs an Mbs build and more than one available product; with
		// one or none, the option is not registered at all.
		if (ProductSettings.GetInstance().IsMbs && (LicenseService.GetInstance().GetAvailableProducts().Count > 1))
		{
			// Names come from GetProducts, not only the available ones, and are joined with
			// Text307 into the allowed-values text. RunCommand still matches only against
			// available products.
			IList<string> productDescriptions = LicenseService.GetInstance().GetProducts().Select(i => i.GetProductName()).ToList();
			optProduct = new CommandParameter(StringTable.ProductOptionName(),
			                                  StringTable.SettingsProductDescription(),
			                                  string.Join(StringTable.Text307(), productDescriptions));
			base.ParameterList().Add(optProduct);
		}
		if (advancedOptions)
		{
			optBandwidth = new CommandParameter(StringTable.BandwidthOptionName(), StringTable.SettingsBandwidthDescription(), StringTable.BandwidthValues());
			optBandwidth.Remarks().Add(StringTable.BandwidthOptionRemark());
			base.ParameterList().Add(optBandwidth);
		}

		// Proxy parameters
		optProxyMode = new CommandParameter(StringTable.ProxyModeOptionName(), StringTable.SettingsProxyModeDescription(), StringTable.ProxyModeValues());
		// Proxy options are registered on every run, whatever advancedOptions is.
		base.ParameterList().Add(optProxyMode);
		optProxyHost = new CommandParameter(StringTable.ProxyHostOptionName(), StringTable.SettingsProxyHostDescription());
		base.ParameterList().Add(optProxyHost);
		optProxyPort = new CommandParameter(StringTable.ProxyPortOptionName(), StringTable.SettingsProxyPortDescription());
		base.ParameterList().Add(optProxyPort);
		optProxyAuthentication = new CommandParameter(StringTable.ProxyAuthenticationOptionName(), StringTable.SettingsProxyAuthenticationDescription(), StringTable.Text133());
		base.ParameterList().Add(optProxyAuthentication);
		optProxyDomain = new CommandParameter(StringTable.LoadString644(), StringTable.SettingsProxyDomainDescription());
		base.ParameterList().Add(optProxyDomain);
		optProxyUser = new CommandParameter(StringTable.ProxyUserOptionName(), StringTable.SettingsProxyUserDescription());
		base.ParameterList().Add(optProxyUser);
		optProxyPassword = new CommandParameter(StringTable.ProxyPasswordOptionName(), StringTable.SettingsProxyPasswordDescription());
		// Only the proxy password is marked secret; the other proxy options are plain.
		optProxyPassword.SetSecret(true);
		base.ParameterList().Add(optProxyPassword);

		// Configure overrides
		if (advancedOptions)
		{
			optUploadChunkSize = new CommandParameter(StringTable.ChunkSizeOptionName(), StringTable.SettingsChunkSizeDescription(), StringTable.ChunkSizeValues());
			base.ParameterList().Add(optUploadChunkSize);
			optTransfers = new CommandParameter(StringTable.TransfersOptionName(), StringTable.SettingsTransfersDescription(), StringTable.TransfersValues());
			optTransfers.Remarks().Add(StringTable.TransfersOptionRemark());
			base.ParameterList().Add(optTransfers);
			optPlanDefaultRetentionTime = new CommandParameter(StringTable.LookupString751(), StringTable.SettingsPlanRetentionTimeDescription(), StringTable.LookupString753());
			base.ParameterList().Add(optPlanDefaultRetentionTime);
			optPlanRetentionDelay = new CommandParameter(StringTable.LookupString759(), StringTable.SettingsPlanRetentionDelayDescription(), StringTable.LookupString753());
			base.ParameterList().Add(optPlanRetentionDelay);
			optPlanDefaultRetentionNumber =
				new CommandParameter(StringTable.LookupString754(),
				                     StringTable.LookupString755(), StringTable.LookupString756());
			base.ParameterList().Add(optPlanDefaultRetentionNumber);
			optHistoryDefaultRetentionTime = new CommandParameter(StringTable.HistoryRetentionTimeOptionName(), StringTable.SettingsHistoryRetentionTimeDescription(), StringTable.LookupString753());
			base.ParameterList().Add(optHistoryDefaultRetentionTime);
			optHistoryDefaultRetentionNumber =
				new CommandParameter(StringTable.HistoryRetentionNumberOptionName(),
				                     StringTable.SettingsHistoryRetentionNumberDescription(), StringTable.LookupString756());
			base.ParameterList().Add(optHistoryDefaultRetentionNumber);
		}

		// logging level
		optLoggingLevel = new CommandParameter(StringTable.Text242(), StringTable.SettingsLoggingLevelDescription(), StringTable.LoggingLevelValues());
		optLoggingLevel.Remarks().Add(StringTable.LoggingLevelOptionRemark());
		base.ParameterList().Add(optLoggingLevel);

		optSilentOperation = new CommandParameter(StringTable.SilentModeOptionName(), StringTable.SettingsSilentModeDescription(), StringTable.SilentModeValues());
		// Hidden from help but still parsed. Using it switches RunCommand into the silent-mode
		// branch.
		optSilentOperation.SetVisible(false);
		base.ParameterList().Add(optSilentOperation);

		// Edit database
		optDatabaseFolder = new CommandParameter(StringTable.DatabaseFolderOptionName(), StringTable.SettingsDatabaseFolderDescription());
		optDatabaseFolder.Remarks().Add(StringTable.DatabaseFolderOptionRemark());
		base.ParameterList().Add(optDatabaseFolder);
		optMSSQLDatabaseRemoteFolder = new CommandParameter(StringTable.MssqlRemoteFolderOptionName(), StringTable.SettingsMssqlRemoteFolderDescription());
		// On builds that are not IsMSSQL the field exists but is never registered, so its IsUsed
		// check in RunCommand stays false.
		if (ProductSettings.GetInstance().IsMSSQL)
		{
			base.ParameterList().Add(optMSSQLDatabaseRemoteFolder);
		}

		optDefaultConnection = new CommandParameter(StringTable.DefaultConnectionOptionName(), StringTable.SettingsDefaultConnectionDescription());
		// DefaultConnection, log4net and fixProduct are all hidden yet still accepted on the
		// command line.
		optDefaultConnection.SetVisible(false);
		base.ParameterList().Add(optDefaultConnection);
		log4netConfig = new CommandParameter(StringTable.Log4NetOptionName(), StringTable.SettingsLog4NetDescription());
		log4netConfig.SetVisible(false);
		base.ParameterList().Add(log4netConfig);
		fixProduct = new CommandParameter(StringTable.FixProductOptionName(), StringTable.SettingsFixProductDescription());
		fixProduct.SetVisible(false);
		base.ParameterList().Add(fixProduct);

		// SSL Validation options
		optSSLValidation = new CommandParameter(StringTable.SslValidationOptionName(),
		                                        StringTable.SettingsSslValidationDescription(),
		                                        StringTable.Text109());
		base.ParameterList().Add(optSSLValidation);

		optLaunchRM = new CommandParameter(StringTable.LaunchManagementOptionName(), StringTable.SettingsLaunchManagementDescription());
		optLaunchRM.SetVisible(false);
		base.ParameterList().Add(optLaunchRM);
		optUpgradeVMware = new CommandParameter(StringTable.UpgradeVMwareOptionName(), StringTable.SettingsUpgradeVMwareDescription());
		optUpgradeVMware.Remarks().Add(StringTable.UpgradeVMwareOptionRemark());
		base.ParameterList().Add(optUpgradeVMware);
		// The base PrepareRun is called only after every option has been added to ParameterList.
		base.PrepareRun();
	}

	protected override bool CheckMasterPassword()
	{
		// Giving fixProduct skips the master password check entirely, whatever other options
		// accompany it.
		if (fixProduct.IsUsed())
		{
			return true;
		}

		return base.CheckMasterPassword();
	}

	protected override string GetCommandName()
	{
		return StringTable.SettingsCommandName();
	}

	protected override void OnPreRun()
	{
		// The extra AuthOption is added only for advanced runs, matching the advanced option set.
		if (advancedOptions)
		{
			base.ParameterList().AuthOptions().Add(new AuthOption(StringTable.SettingsAuthOptionName(), StringTable.SettingsAuthOptionDescription()));
		}
	}

	protected override void RunCommand()
	{
		// Three exclusive modes are tested in order: fixProduct, then silent operation, then
		// log4net. The first one used wins, and every other option is ignored, including the final
		// configuration save.
		if (fixProduct.IsUsed())
		{
			// An invalid product value only prints a message and leaves LicenseData untouched.
			if (LicenseService.GetInstance().IsValidProduct(fixProduct.GetValue()))
			{
				// LicenseData is rewritten and saved only when the requested ID differs, ignoring
				// case. Passing the current product again does nothing.
				if (string.Compare(LicenseData.Instance.DefaultProductID, fixProduct.GetValue(), StringComparison.OrdinalIgnoreCase) != 0)
				{
					AppLog.LogNotice(String.Format(
						StringTable.ChangingDefaultProductMessage(),
						LicenseData.Instance.DefaultProductID, fixProduct.GetValue()));
					LicenseData.Instance.DefaultProductID = fixProduct.GetValue();
					LicenseData.Instance.Save();
				}
			}
			else
			{
				ConsoleWriter.WriteLine(StringTable.UnknownProductValueMessage(), new string[] { fixProduct.GetValue() });
			}
		}
		else if (optSilentOperation.IsUsed())
		{
			// Null means no change. It becomes true or false only when the request differs from
			// CommonUserMode. For example, the on value while CommonUserMode is already true
			// prints the already-enabled notice and leaves it null, so Configure never runs.
			bool? autoStart = null;
			if (string.Compare(optSilentOperation.GetValue(), StringTable.SilentModeOnValue(), StringComparison.OrdinalIgnoreCase) == 0)
			{
				if (LicenseData.Instance.CommonUserMode)
				{
					WriteLine2(StringTable.SilentModeAlreadyEnabledMessage());
				}
				else
				{
					autoStart = true;
				}
			}
			else if (string.Compare(optSilentOperation.GetValue(), StringTable.SilentModeOffValue(), StringComparison.OrdinalIgnoreCase) == 0)
			{
				if (!LicenseData.Instance.CommonUserMode)
				{
					WriteLine2(StringTable.SilentModeAlreadyDisabledMessage());
				}
				else
				{
					autoStart = false;
				}
			}
			else
			{
				// An unrecognised value prints the raw parameter string and leaves autoStart null.
				WriteLineFormat(StringTable.UnknownSilentModeValueMessage(), new object[] { optSilentOperation.GetParameterString() });
			}
			// if valid parameter passed
			if (autoStart.HasValue)
			{
				// Logging is turned off and stopped before LicenseActivator.Configure is called.
				TordaFenLogger.LoggingLevel = LoggingLevel.Off;
				TordaFenLogger.Stop();

				var activator = new LicenseActivator();

				// Exceptions from Configure are printed rather than thrown. A false result prints
				// nothing at all.
				try
				{
					if (activator.Configure(autoStart.Value))
					{
						WriteLine2(StringTable.AutostartConfiguredMessage());
						WriteLine2(StringTable.AfterRestartServiceMessage());
					}
				}
				catch (Exception ex)
				{
					WriteLineFormat(StringTable.ErrorOccurredMessage(), new object[] { ex.Message });
				}
			}
		}
		else if (log4netConfig.IsUsed())
		{
			try
			{
				// The log4net assembly is loaded from the folder of the executing assembly, not
				// the working directory. Any failure prints the exception type followed by its
				// message.
				Assembly.LoadFrom(Path.Combine(
					Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
					StringTable.Log4NetAssemblyFileName()));
				WriteLine2(StringTable.Log4NetLoadedMessage());
			}
			catch (Exception e)
			{
				ConsoleWriter.WriteLine(e.GetType().ToString(), new string[0]);
				ConsoleWriter.WriteLine(e.Message, new string[0]);
			}
		}
		else
		{
			if (optDefaultConnection.IsUsed())
			{
				// The static DefaultSettingsFolder is assigned before any EngineSettings.Instance
				// access in this branch.
				EngineSettings.DefaultSettingsFolder = optDefaultConnection.GetValue();
			}

			// bandwidth
			if (advancedOptions)
			{
				if (optBandwidth.IsUsed())
				{
					// IsSetToNull is tested before HasValue. A null value disables the limit, a
					// value enables it and stores GetIntValue, and anything else is reported as
					// invalid.
					if (optBandwidth.IsSetToNull())
					{
						EngineSettings.Instance.Bandwidth.BandwidthLimitEnabled = false;
						WriteLine2(StringTable.BandwidthLimitDisabledMessage());
					}
					else if (optBandwidth.HasValue())
					{
						EngineSettings.Instance.Bandwidth.BandwidthLimitEnabled = true;
						EngineSettings.Instance.Bandwidth.BandwidthLimit = optBandwidth.GetIntValue();
						WriteLineFormat(StringTable.BandwidthLimitMessage(), new object[] { EngineSettings.Instance.Bandwidth.BandwidthLimit });
					}
					else
					{
						optBandwidth.WriteInvalidValueMessage();
					}
				}

				// upload chunk size
				if (optUploadChunkSize.IsUsed())
				{
					if (optUploadChunkSize.HasValue())
					{
						int val = optUploadChunkSize.GetIntValue();
						// The accepted range is 1024 to 5242880 inclusive. 4096 is stored and
						// echoed; 512 or 6000000 prints the invalid-value message and leaves
						// ChunkSizeKB unchanged.
						if (val < 1024 || val > 5242880)
						{
							optUploadChunkSize.WriteInvalidValueMessage();
						}
						else
						{
							// Within the checked range, Max and Min return the value unchanged, so
							// normalizedVal equals val.
							int normalizedVal = optUploadChunkSize.GetIntValue();
							normalizedVal = Math.Max(1024, normalizedVal);
							normalizedVal = Math.Min(5242880, normalizedVal);

							EngineSettings.Instance.ChunkSizeKB = normalizedVal;
							WriteLineFormat(StringTable.UploadChunkSizeMessage(), new object[] { EngineSettings.Instance.ChunkSizeKB });
						}
					}
					else
					{
						optUploadChunkSize.WriteInvalidValueMessage();
					}
				}

				// number of threads
				if (optTransfers.IsUsed())
				{
					if (optTransfers.HasValue())
					{
						int val = optTransfers.GetIntValue();
						// Transfers must be 1 to 99. A value of 0 or 100 is rejected and leaves
						// RealSimultaneousTransfers as it was.
						if (val < 1 || val > 99)
						{
							optTransfers.WriteInvalidValueMessage();
						}
						else
						{
							EngineSettings.Instance.RealSimultaneousTransfers = optTransfers.GetIntValue();
							WriteLineFormat(StringTable.TransfersMessage(), new object[] { EngineSettings.Instance.RealSimultaneousTransfers });
						}
					}
					else
					{
						optTransfers.WriteInvalidValueMessage();
					}
				}
			}

			// proxy
			// mode
			if (optProxyMode.IsUsed())
			{
				// The three allowed words are passed to HasValue with true. The matching below is
				// case-insensitive, and the echoed mode is lowercased.
				var validModeArgs = new[] { StringTable.NoValue(), StringTable.DefaultValue(), StringTable.ManualValue() };
				if (optProxyMode.HasValue(validModeArgs, true))
				{
					if (String.Compare(optProxyMode.GetValue(), StringTable.NoValue(), true) == 0)
					{
						// The no-proxy mode clears UseProxy and leaves UseDefault untouched.
						EngineSettings.Instance.Proxer.UseProxy = false;
					}
					else if (String.Compare(optProxyMode.GetValue(), StringTable.DefaultValue(), true) == 0)
					{
						EngineSettings.Instance.Proxer.UseProxy = true;
						EngineSettings.Instance.Proxer.UseDefault = true;
					}
					else if (String.Compare(optProxyMode.GetValue(), StringTable.ManualValue(), true) == 0)
					{
						EngineSettings.Instance.Proxer.UseProxy = true;
						// Manual mode sets UseDefault to false; default mode sets it to true. Both
						// turn UseProxy on.
						EngineSettings.Instance.Proxer.UseDefault = false;
					}
					WriteLineFormat(StringTable.ProxyModeMessage(), new object[] { optProxyMode.GetValue().ToLower() });
				}
			}

			// host
			if (optProxyHost.IsUsed())
			{
				// Host, domain and user are stored exactly as given, with no validation.
				EngineSettings.Instance.Proxer.Address = optProxyHost.GetValue();
				WriteLineFormat(StringTable.ProxyHostMessage(), new object[] { optProxyHost.GetValue() });
			}

			// port
			if (optProxyPort.IsUsed() && optProxyPort.HasIntValue(true))
			{
				EngineSettings.Instance.Proxer.Port = optProxyPort.GetIntValue();
				WriteLineFormat(StringTable.ProxyPortMessage(), new object[] { EngineSettings.Instance.Proxer.Port });
			}

			// authentication
			if (optProxyAuthentication.IsUsed() && optProxyAuthentication.HasBoolValue(true))
			{
				// Authentication likewise changes only when the value passes HasBoolValue(true).
				EngineSettings.Instance.Proxer.UseAuthentication = optProxyAuthentication.GetBoolValue();
				WriteLineFormat(StringTable.ProxyAuthenticationMessage(), new object[] { EngineSettings.Instance.Proxer.UseAuthentication });
			}

			// domain
			if (optProxyDomain.IsUsed())
			{
				EngineSettings.Instance.Proxer.Domain = optProxyDomain.GetValue();
				WriteLineFormat(StringTable.ProxyDomainMessage(), new object[] { optProxyDomain.GetValue() });
			}

			// user
			if (optProxyUser.IsUsed())
			{
				EngineSettings.Instance.Proxer.User = optProxyUser.GetValue();
				WriteLineFormat(StringTable.ProxyUserMessage(), new object[] { optProxyUser.GetValue() });
			}

			// password
			if (optProxyPassword.IsUsed())
			{
				EngineSettings.Instance.Proxer.Password = optProxyPassword.GetValue();
				// The confirmation message does not echo the password, unlike the host, domain and
				// user messages.
				WriteLine2(StringTable.ProxyPasswordMessage());
			}

			if (advancedOptions)
			{
				// plan default retention time
				if (optPlanDefaultRetentionTime.IsUsed() && optPlanDefaultRetentionTime.HasTimeSpanValue(true))
				{
					EngineSettings.Instance.DefaultRetentionTime = optPlanDefaultRetentionTime.GetTimeSpanValue();
					WriteLineFormat(StringTable.PlanRetentionTimeMessage(), new object[] {
					      (EngineSettings.Instance.DefaultRetentionTime == TimeSpan.MaxValue)
					          ? (StringTable.LookupString841())
					          : (EngineSettings.Instance.DefaultRetentionTime.ToString()) });
				}
				// plan retention delay
				if (optPlanRetentionDelay.IsUsed() && optPlanRetentionDelay.HasTimeSpanValue(true))
				{
					// The retention delay follows the same pattern but prints with LookupString842
					// and LookupString843.
					EngineSettings.Instance.DefaultRetentionDelay = optPlanRetentionDelay.GetTimeSpanValue();
					WriteLineFormat(StringTable.LookupString842(), new object[] {
					      (EngineSettings.Instance.DefaultRetentionDelay == TimeSpan.MaxValue)
					          ? (StringTable.LookupString843())
					          : (EngineSettings.Instance.DefaultRetentionDelay.ToString()) });
				}
				// plan default retention versions number
				if (optPlanDefaultRetentionNumber.IsUsed())
				{
					// A value matching LookupString844, ignoring case, stores Int32.MaxValue. Any
					// other value must pass HasValue and is stored through GetIntValue; otherwise
					// the invalid-value message is printed.
					if (String.Compare(optPlanDefaultRetentionNumber.GetValue(), StringTable.LookupString844(), true) == 0)
					{
						EngineSettings.Instance.DefaultRetentionNumberOfVersions = Int32.MaxValue;
						WriteLine2(StringTable.PlanRetentionNumberUnlimitedMessage());
					}
					else if (optPlanDefaultRetentionNumber.HasValue())
					{
						EngineSettings.Instance.DefaultRetentionNumberOfVersions = optPlanDefaultRetentionNumber.GetIntValue();
						WriteLineFormat(StringTable.PlanRetentionNumberMessage(), new object[] { EngineSettings.Instance.DefaultRetentionNumberOfVersions });
					}
					else
					{
						optPlanDefaultRetentionNumber.WriteInvalidValueMessage();
					}
				}
				// History retention time uses the same TimeSpan handling as plan retention time,
				// including the MaxValue display.
				if (optHistoryDefaultRetentionTime.IsUsed() && optHistoryDefaultRetentionTime.HasTimeSpanValue(true))
				{
					EngineSettings.Instance.HistoryDefaultRetentionTime = optHistoryDefaultRetentionTime.GetTimeSpanValue();
					WriteLineFormat(StringTable.HistoryRetentionTimeMessage(), new object[] {
					      (EngineSettings.Instance.HistoryDefaultRetentionTime == TimeSpan.MaxValue)
					          ? (StringTable.LookupString841())
					          : (EngineSettings.Instance.HistoryDefaultRetentionTime.ToString()) });
				}
				if (optHistoryDefaultRetentionNumber.IsUsed())
				{
					// History record counts use the same LookupString844 rule and store
					// Int32.MaxValue in DefaultRetentionNumberOfHistoryRecords.
					if (String.Compare(optHistoryDefaultRetentionNumber.GetValue(), StringTable.LookupString844(), true) == 0)
					{
						EngineSettings.Instance.DefaultRetentionNumberOfHistoryRecords = Int32.MaxValue;
						WriteLine2(StringTable.HistoryRetentionNumberUnlimitedMessage());
					}
					else if (optHistoryDefaultRetentionNumber.HasValue())
					{
						EngineSettings.Instance.DefaultRetentionNumberOfHistoryRecords = optHistoryDefaultRetentionNumber.GetIntValue();
						WriteLineFormat(StringTable.HistoryRetentionNumberMessage(), new object[] {
						      EngineSettings.Instance.DefaultRetentionNumberOfHistoryRecords });
					}
					else
					{
						optHistoryDefaultRetentionNumber.WriteInvalidValueMessage();
					}
				}
			}

			// optProduct is null whenever PrepareRun skipped it, so the null test must
			// short-circuit before IsUsed.
			if (optProduct != null && optProduct.IsUsed())
			{
				// Takes the first available product whose name matches. The value saved is its
				// product ID, not the name that was typed.
				var prInfo = LicenseService.GetInstance().GetAvailableProducts().FirstOrDefault(IsCompatibleProduct);
				if (prInfo != null)
				{
					LicenseData.Instance.DefaultProductID = prInfo.GetProductId();
					LicenseData.Instance.Save();
					WriteLineFormat(StringTable.DefaultProductChangedMessage(), new object[] { prInfo.GetProductName() });
					// UpgradeVMware runs here only when the selected edition is
					// ProductEdition.VMware, UpgradeManager reports nothing installed, and the
					// process is elevated. Without elevation, instructions are printed instead.
					if (prInfo.GetEdition() == ConsoleMode2.ProductEdition.VMware && !UpgradeManager.IsInstalled())
					{
						if (!IsAdministrator())
						{
							WriteLine2(StringTable.AdministratorRequiredMessage());
							WriteLine2(StringTable.RunAsAdministratorMessage());
						}
						else
						{
							UpgradeVMware();
						}
					}
				}
				else
				{
					ConsoleWriter.WriteLine(StringTable.UnknownProductValueMessage(), new string[] { optProduct.GetValue() });
				}
			}

			// logging level
			if (optLoggingLevel.IsUsed())
			{
				var validLevelArgs = new[] { StringTable.NoValue(), StringTable.ErrorLevelValue(), StringTable.InfoLevelValue(), StringTable.DebugLevelValue(),
				                             StringTable.ErrorLevelAltValue(), StringTable.InfoLevelAltValue(), StringTable.DebugLevelAltValue() };
				if (optLoggingLevel.HasValue(validLevelArgs, true))
				{
					// HasValue has already restricted the input to the seven listed words. Each
					// level accepts both its primary and its Alt word, and NoValue maps to
					// LoggingLevel.Off.
					LoggingLevel level = EngineSettings.Instance.LoggingLevel;
					if (String.Compare(optLoggingLevel.GetValue(), StringTable.NoValue(), true) == 0)
					{
						level = LoggingLevel.Off;
					}
					else if (String.Compare(optLoggingLevel.GetValue(), StringTable.ErrorLevelValue(), true) == 0
					         || String.Compare(optLoggingLevel.GetValue(), StringTable.ErrorLevelAltValue(), true) == 0)
					{
						level = LoggingLevel.Error;
					}
					else if (String.Compare(optLoggingLevel.GetValue(), StringTable.InfoLevelValue(), true) == 0
					         || String.Compare(optLoggingLevel.GetValue(), StringTable.InfoLevelAltValue(), true) == 0)
					{
						level = LoggingLevel.Info;
					}
					else if (String.Compare(optLoggingLevel.GetValue(), StringTable.DebugLevelValue(), true) == 0
					         || String.Compare(optLoggingLevel.GetValue(), StringTable.DebugLevelAltValue(), true) == 0)
					{
						level = LoggingLevel.Debug;
					}
					WriteLineFormat(StringTable.LoggingLevelMessage(), new object[] { level });
					// The chosen level is printed first and then applied, together with an empty
					// log folder name.
					EngineSettings.SetLoggingLevelAndLogFolderName(level, string.Empty);
				}
			}

			// database
			if (optDatabaseFolder.IsUsed())
			{
				// An empty value or a folder that does not exist is rejected here, before any
				// service is stopped.
				if (string.IsNullOrEmpty(optDatabaseFolder.GetValue()))
				{
					WriteLine2(StringTable.DatabaseFolderEmptyMessage());
				}
				else if (!PathValidator2.DirectoryExists(optDatabaseFolder.GetValue()))
				{
					WriteLineFormat(StringTable.FolderNotExistMessage(), new object[] { optDatabaseFolder.GetValue() });
				}
				else
				{
					WriteLineFormat(StringTable.DatabaseFolderChangedMessage(), new object[] { optDatabaseFolder.GetValue() });

					// On Mbs builds, records whether the RM service was running, so the finally
					// block restarts it only in that case.
					bool isRmServiceRunning = false;
					if (ProductSettings.GetInstance().IsMbs)
					{
						isRmServiceRunning = ServiceController2.IsServiceRunning(EngineSettings.RMServiceName);
					}

					try
					{
						// Stop windows services
						ServiceController2.StopServices(false, null);

						// success gates every later step. A failed access check skips the copy,
						// and a failed copy skips deletion and the config update. If there is no
						// database file at the current path, only the config is updated.
						bool success = true;
						// Check access to the current local database file
						if (PathValidator.FileExists(EngineSettings.CurrentDatabaseFilePath))
						{
							try
							{
								// Opening the current database for write and disposing it at once
								// checks that write access can be obtained, before anything is
								// copied.
								using (
									PathValidator.OpenFile(EngineSettings.CurrentDatabaseFilePath, FileMode.Open,
									                       FileAccess.Write))
								{
								}
							}
							catch (Exception ex)
							{
								AppLog.LogError(StringTable.CheckAccessLocalDbMessage(), ex);
								WriteLineFormat(StringTable.NoAccessLocalDbMessage(), new object[] { ex.Message });
								success = false;
							}

							// Check and create new local database folder
							if (success)
							{
								try
								{
									// Creates the target folder, then copies the database file
									// with overwrite, then the history folders. Any exception
									// leaves the originals in place and sets success to false.
									PathValidator2.CreateDirectory(optDatabaseFolder.GetValue(), true);
									PathValidator.CopyFile(EngineSettings.CurrentDatabaseFilePath, PathHelper.Combine(optDatabaseFolder.GetValue(), EngineSettings.DATABASE_FILENAME), true);
									CopyHistoryFiles();
								}
								catch (Exception ex)
								{
									AppLog.LogError(StringTable.CreateLocalDbFileMessage(), ex);
									WriteLineFormat(StringTable.LocalDbCopyingErrorMessage(), new object[] { ex.Message });
									success = false;
								}
							}

							// Remove old files
							if (success)
							{
								try
								{
									// A failed delete only logs a warning and keeps success true,
									// so the new path is still saved even if old files remain.
									PathValidator.DeleteFile(EngineSettings.CurrentDatabaseFilePath);
									RemoveConnectionHistories();
								}
								catch (Exception ex)
								{
									AppLog.LogWarn(StringTable.RemoveOldDbFileMessage(), ex);
									WriteLineFormat(StringTable.DeletingErrorMessage(),
									                new object[] { ex.Message, EngineSettings.CurrentDatabaseFilePath });
								}
								finally
								{
									// The generation database cache is cleared whether or not the
									// deletion succeeded.
									GenerationDbInitializer.ClearCache();
								}
							}
						}

						// update config file
						if (success)
						{
							// DatabaseFilePath receives the folder value and is saved immediately,
							// apart from the general save at the end.
							EngineSettings.Instance.DatabaseFilePath = optDatabaseFolder.GetValue();
							EngineSettings.Save();
							WriteLine2(StringTable.MovingConfigurationMessage());
						}
					}
					finally
					{
						// Services restart even if any step threw. The RM service is started
						// separately, and only when it was running before.
						ServiceController2.StartServices(false, null);
						if (ProductSettings.GetInstance().IsMbs & isRmServiceRunning)
						{
							ServiceController2.StartServices(false, EngineSettings.RMServiceName);
						}
					}
				}
			}

			// MSSQL database
			if (optMSSQLDatabaseRemoteFolder.IsUsed())
			{
				if (string.IsNullOrEmpty(optMSSQLDatabaseRemoteFolder.GetValue()))
				{
					WriteLine2(StringTable.DatabaseFolderEmptyMessage());
				}
				else if (!PathValidator2.DirectoryExists(optMSSQLDatabaseRemoteFolder.GetValue()))
				{
					WriteLineFormat(StringTable.FolderNotExistMessage(), new object[] { optMSSQLDatabaseRemoteFolder.GetValue() });
				}
				else
				{
					WriteLineFormat(StringTable.MssqlRemoteFolderChangedMessage(), new object[] { optMSSQLDatabaseRemoteFolder.GetValue() });
					try
					{
						// ChangeMSSQLLocalFolder performs the move. Its exceptions are reported
						// with the same copying-error message as the local database move.
						EngineSettings.Instance.ChangeMSSQLLocalFolder(optMSSQLDatabaseRemoteFolder.GetValue());
						WriteLine2(StringTable.MssqlRemoteFolderMovedMessage());
					}
					catch (Exception ex)
					{
						WriteLineFormat(StringTable.LocalDbCopyingErrorMessage(), new object[] { ex.Message });
					}
				}
			}

			//SSL validation Options
			if (optSSLValidation.IsUsed() && optSSLValidation.HasBoolValue(true))
			{
				// The chosen value is stored in IgnoreSSLValidation and echoed as YesValue or
				// NoValue.
				bool val = optSSLValidation.GetBoolValue();
				EngineSettings.Instance.IgnoreSSLValidation = val;
				WriteLineFormat(StringTable.SslValidationMessage(),
				                new object[] { val ? StringTable.YesValue() : StringTable.NoValue() });
			}

			if (optUpgradeVMware.IsUsed())
			{
				// UpgradeVMware does its own administrator check, so running it here without
				// elevation only prints a message.
				UpgradeVMware();
			}
			if (base.ParameterList().UsedCount() > 0)
			{
				// Printed only when at least one option was used, with the count taken from
				// ParameterList.
				WriteLineFormat(StringTable.LookupString950(), new object[] { base.ParameterList().UsedCount() });
			}
			// We need to save config file also in case when nothing has changed
			try
			{
				EngineSettings.Save();
				// A save failure is printed but does not stop the management launch that follows.
				WriteLine2(StringTable.SaveConfigurationOkMessage());
			}
			catch (Exception ex)
			{
				WriteLine2(StringTable.SaveConfigurationErrorMessage());
				WriteLine2(ex.Message);
			}

			// Launch local service for remote management
			if (optLaunchRM.IsUsed())
			{
				// The management launch happens only after the save attempt, whether or not the
				// save succeeded.
				EditionProvider.LaunchManagement();
			}
		}
	}


	/// <summary>
	/// Deletes each account's history folder at the path HistoryPathHelper gives for its ID,
	/// skipping accounts that have none. It is called only after the copy succeeded and the old
	/// database file was deleted.
	/// </summary>
	void RemoveConnectionHistories()
	{
		foreach (var connection in EngineSettings.Instance.Accounts)
		{
			string path = HistoryPathHelper.GetConnectionDatabasesPath( connection.ID );
			if (PathValidator2.DirectoryExists(path))
			{
				new HistoryFolder( path ).Remove( true );
			}
		}
	}

	/// <summary>
	/// For each account that has a history folder, copies the whole tree into a folder with the
	/// same base name under the new database folder. It reads optDatabaseFolder directly, so it
	/// only serves the database move.
	/// </summary>
	void CopyHistoryFiles()
	{
		foreach (var connection in EngineSettings.Instance.Accounts)
		{
			string path = HistoryPathHelper.GetConnectionDatabasesPath(connection.ID);
			if (PathValidator2.DirectoryExists(path))
			{
				var sourcePc = new HistoryFolder(path);
				var destinationPc = new HistoryFolder( PathHelper.Combine(optDatabaseFolder.GetValue(), sourcePc.GetBaseName()));
				CopyPathCollection( sourcePc, destinationPc );
			}
		}
	}

	/// <summary>
	/// Recursive copy: subfolders come first, each created through destinationPc.Add under the
	/// source folder's base name, then the files, copied with overwrite. For example, src/b/y.db
	/// and src/x.db become dest/b/y.db and then dest/x.db.
	/// </summary>
	void CopyPathCollection( HistoryFolder sourcePc, HistoryFolder destinationPc )
	{
		foreach (var directory in sourcePc.GetDirectories())
		{
			CopyPathCollection(directory, destinationPc.Add(directory.GetBaseName()));
		}

		foreach (var file in sourcePc.GetFiles())
		{
			file.Copy( PathHelper.Combine( destinationPc.GetFullName(), file.GetBaseName() ), true );
		}
	}

	/// <summary>
	/// Downloads the upgrade package to a temporary file, runs the installer from the completion
	/// handler, and blocks the caller until that handler has finished.
	/// </summary>
	private void UpgradeVMware()
	{
		// Without elevation, it prints a message and returns before anything is downloaded.
		if (!IsAdministrator())
		{
			WriteLine2(StringTable.VMwareUpgradeRequiresAdministratorMessage());
			return;
		}

		var url = ((InstallPackageInfo)VMwareUpgradePackageInfo.Instance).GetDownloadLink();
		var target = PathValidator.GetTempFileName(url);
		// The installer process is prepared before the download but is started only if the
		// download completes without error.
		Process process = UpgradeManager.PrepareInstallationProcess(target, (InstallPackageInfo)VMwareUpgradePackageInfo.Instance);
		var client = UpgradeManager.GetWebClient();

		bool isAsyncCompleted = false;
		// Shared with the progress handler so that each 5 percent step is printed only once.
		int lastPercentile = 0;
		client.DownloadProgressChanged +=
			delegate(object sender, DownloadProgressChangedEventArgs e)
			{
				// Example: 500 of 1000 bytes gives 50. Since 50 % 5 is 0 and 50 differs from
				// lastPercentile, it is printed. A repeated 50 is skipped, and so is 51.
				var percentile = (int)(((double)e.BytesReceived / e.TotalBytesToReceive) * 100);
				if ((percentile % 5) == 0)
				{
					if (lastPercentile != percentile)
					{
						lastPercentile = percentile;
						WriteLine2(string.Format(StringTable.VMwareDownloadingStatusMessage(), percentile));
					}
				}
			};
		client.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs e)
			{
				try
				{
					if (e.Error != null)
					{
						WriteLineFormat(StringTable.VMwareDownloadingFailedMessage(), new object[] { e.Error.Message });
						AppLog.LogError(StringTable.VMwareDownloadingFailedLogMessage(), e.Error);
						return;
					}

					// Starts the installer, begins asynchronous reading of its output and error
					// streams, and waits for it to exit, all inside the completion handler.
					process.Start();
					process.BeginOutputReadLine();
					process.BeginErrorReadLine();
					process.WaitForExit();

					WriteLine2(StringTable.VMwareUpgradingCompleteMessage());
				}
				catch (Exception ex)
				{
					WriteLineFormat(StringTable.VMwareUpgradingFailedMessage(), new object[] { ex });
					AppLog.LogError(StringTable.VMwareUpgradingFailedLogMessage(), ex);
				}
				finally
				{
					// Set in finally, so the waiting loop ends after success, after a download
					// error and after an installer failure alike.
					isAsyncCompleted = true;
				}
			};

		WriteLine2(StringTable.VMwareDownloadingFromMessage());
		client.DownloadFileAsync(new Uri(url), target);

		// Polls once a second until the client is idle and the completion handler has run, turning
		// the asynchronous download into a blocking call.
		while (client.IsBusy || !isAsyncCompleted)
		{
			System.Threading.Thread.Sleep(1000);
		}
	}

	/// <summary>
	/// Entry point for this command. The flag is stored before Run so that option registration and
	/// processing agree on the same value.
	/// </summary>
	public void RunWithOptions(bool advanced, string[] args)
	{
		advancedOptions = advanced;
		Run(args);
	}
	#endregion
}
