/*
 * Entry point of the command-line tool. It posts a start status, reads the real argument list,
 * strips two settings options out of it, and then tells service, version, help and ordinary runs
 * apart before passing the remaining arguments to the plan command runner. Log setup, the startup
 * check and the license gate are each skipped for some of these modes, so the flag checks must run
 * before the steps that depend on them. Exceptions from the whole run are caught at the end,
 * written to the log and console, and returned as exit code 1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

using App.Strings;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Status.Monitoring;
using TorbeRo.Base;
using TorbeRo.Base.Exceptions;

internal class Program {

	private static int Main( string[] args ) {

		Console.OutputEncoding = Encoding.UTF8; // for Russian, Japanese, Chinese...

		try {
			AppBootstrap.Initialize();
			StatusMessage startedEvent = new StatusMessage(
				string.Format( StringTable.Text13(), DateTime.Now ),
				CallBackEventTypes.TalletorStarted,
				true
				);

			StatusNotifier.Add( startedEvent );

			try {
				// The list from CommandLineArgs.Read replaces the args given to Main. If reading
				// fails, the error and the raw command line are printed and the original args stay
				// in use.
				args = CommandLineArgs.Read();
			}
			catch( Exception ex ) {
				ConsoleWriter.Info( StringTable.Text14(), new string[] { ex.Message } );
				ConsoleWriter.Info( StringTable.Text15(), new string[] { Environment.CommandLine } );
			}

			int engineSettingPos = Array.IndexOf( args, StringTable.Text16() );
			// The settings folder option is used only when it is not the first argument and a
			// value follows it. Both tokens are removed so that args[0] is the command name in
			// every later check.
			if( engineSettingPos > 0 && engineSettingPos + 1 < args.Length ) {
				EngineSettings.DefaultSettingsFolder = args.GetValue( engineSettingPos + 1 ).ToString();

				var tmp = args.ToList();
				// The value is removed before the option so that the option's index still points
				// at the option.
				tmp.RemoveAt( engineSettingPos + 1 );
				tmp.RemoveAt( engineSettingPos );

				args = tmp.ToArray();
			}

			int cliSettingPos = Array.IndexOf( args, StringTable.Text17() );

			string newCliSettings = string.Empty;
			if( cliSettingPos > 0 && cliSettingPos + 1 < args.Length ) {
				newCliSettings = args.GetValue( cliSettingPos + 1 ).ToString();

				var tmp = args.ToList();
				// Removing at the same index twice drops the option first and then its value,
				// which has shifted down into that slot.
				tmp.RemoveAt( cliSettingPos );
				tmp.RemoveAt( cliSettingPos );

				args = tmp.ToArray();
			}

			bool isServiceRun = false;
			if( args != null && args.Length > 0 ) {
				// The service and help checks compare the lowercased first argument; the version
				// check below is case-sensitive.
				isServiceRun = args[0].ToLowerInvariant() == StringTable.Text18();
			}

			if( !isServiceRun ) {
				StartupCheck.Run();
			}

			// User engine settings are loaded after the startup check and before
			// EngineSettings.Instance is read for log setup below.
			if( !String.IsNullOrEmpty( newCliSettings ) ) {
				EngineSettings.LoadUserEngineSettings( newCliSettings );
			}

			bool isVersion = false;
			if( args != null && args.Length > 0 )
				isVersion = args[0] == StringTable.Text19();

			bool isHelp = false;
			if( args != null && args.Length > 0 )
				isHelp = args[0].ToLowerInvariant() == StringTable.Text20();

			// Version and service runs get no log setup. The roll-backup count is applied before
			// Start and set to -1 after it.
			if( !isVersion && !isServiceRun ) {
				CloudBerryLogger.SetMaxSizeRollBackups( EngineSettings.Instance.LogMaxSizeRollBackups );
				CloudBerryLogger.LogFileName = EngineSettings.Instance.CommandLineLogFilePath;
				CloudBerryLogger.Start( EngineSettings.Instance.LogMaxSizeRollBackups );
				CloudBerryLogger.SetMaxSizeRollBackups( -1 );
				CloudBerryLogger.LoggingLevel =
					EngineSettings.Instance.LoggingLevel;
				EngineSettings.UIInitWaitNoMoreRequired();
				AppLog.LogNoticeFormat( StringTable.Text21(), new object[0] );
				AppLog.LogNoticeFormat( StringTable.Text22(), new object[] { EngineSettings.ProductName,
					FileVersionInfo.GetVersionInfo( Assembly.GetExecutingAssembly().Location ).FileVersion } );

				// SSL Certificate handling
				EngineSettings.Instance.SslCertificateSubscribe();
			}

			// The arguments are joined with no separator, so the Contains test below matches its
			// text anywhere inside any argument.
			string paramsForCheck = string.Concat( args );

			bool isAutoRun = args.Contains( StringTable.Text23() ) || args.Contains( StringTable.Text24() );

			if( !isVersion ) {
				PlanManager.CheckTaskStatus();
			}

			if( !paramsForCheck.Contains( StringTable.Text26() ) && !isAutoRun && !isVersion ) {
				Console.WriteLine( Resources.strCommandLineStarted, EngineSettings.ProductName );
			}

			string licenseState;
			bool licenseFlag;
			// If an ordinary run cannot obtain a license state, CommandDispatcher handles it with
			// that state and the run ends with code 1. Version, service, help and restore-only
			// runs bypass this gate.
			if( !isVersion && !isServiceRun && !isHelp && !ProductSettings.Instance.IsRestoreOnlyMode &&
			    !( (ICredentialProvider)LicenseService.Instance ).TryGetState( out licenseState, out licenseFlag ) ) {

				var router = new CommandDispatcher();
				router.GetParameter();
				router.Dispatch( licenseState, args );

				return 1;
			}

			PlanCommandRunner commands = new PlanCommandRunner();
			commands.SetHelpString( String.Format( Resources.strCommandsHelp, EngineSettings.ProductName ) );
			commands.BuildPlan();
			commands.SetOutputTimedBackupResults( false );

			// With no arguments, or when the first argument names the root command, help is
			// printed and the exit code is 0.
			if( args.Length == 0 ||
				  ( (ICommandHandler)commands ).TryGetCommandName( args[0] ) &&
				  commands.GetCommand( args[0] ) == commands.RootItem ) {

				Console.WriteLine( ( (ICommandHandler)commands ).GetHelpString() );
				return 0;
			}
			else {
				// An unknown command prints a message and also exits with 0.
				if( !( (ICommandHandler)commands ).TryGetCommandName( args[0] ) ) {
					Console.WriteLine( Resources.strUnexpectedArgument, args[0] );
					return 0;
				}

				// The command name is dropped, the rest is passed on, and RunCommand's result
				// becomes the exit code.
				List<string> commandArgs = new List<string>( args );
				commandArgs.RemoveAt( 0 );
				return commands.RunCommand( args[0], commandArgs );
			}
		}
		catch( SignatureDoesNotMatchException ex ) {
			AppLog.LogError( ex.Message );
			ConsoleWriter.Error( ex.Message, new string[0] );
			CommandBase.FlushOutput( false );

			// Except in a recovery config run, the user gets a hint and the management command
			// runs with a fixed argument.
			if( !OutputSettings.IsCliRecoveryConfigRun ) {
				Console.WriteLine();
				Console.WriteLine( Resources.strUseSecurityOptionsCommandToFixSignatureMismatch );
				new ConsoleManagementCommand().Run( new string[] { StringTable.Text27() } );
			}

			return 1;
		}
		catch( PlanItemStateException e ) {
			AppLog.LogError( e.Message );
			ConsoleWriter.Error( e.Message, new string[0] );
			CommandBase.FlushOutput( false );
			return 1;
		}
		catch( Exception ex ) {
			AppLog.LogErrorFormat( StringTable.Text28(), ex );
			// For the console, a DescriptiveException supplies its Description instead of Message;
			// the log receives the whole exception.
			ConsoleWriter.Error( StringTable.Text28(), new string[] { ex is DescriptiveException ? ( (DescriptiveException)ex ).Description : ex.Message } );
			CommandBase.FlushOutput( false );
			return 1;
		}
	}
}
