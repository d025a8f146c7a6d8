/*
 * Builds the top-level command table and routes the first command-line token to one sub-command,
 * passing it the remaining tokens. Dispatch first registers each command's parameter, with five of
 * them only when license commands are enabled. It then prints help when there are no arguments or
 * the first token resolves to the destination parameter, and rejects a first token that no
 * registered parameter knows. Otherwise it tests the command parameters in a fixed order, runs the
 * first match and returns.
 */
using System.Collections.Generic;
using App.Strings;
using TorbeRo.Backup.Engine;
using Properties = TorbeRo.Backup.CommandLine.Properties;

public class CommandDispatcher : CommandBase
{
    public override CommandParameter GetParameter()
    {
        return new CommandParameter(
            StringTable.LookupString1931(),
            StringTable.Text200());
    }

    public void Dispatch(string arguments, string[] args)
    {
        // The help description is filled in with the product name, so the text printed by GetHelp
        // names the running product.
        ParameterList().SetDescription(string.Format(
            Properties.Resources.strCommandsHelp,
            EngineSettings.ProductName));

        DumpDiskInfoCommand listCommand = new DumpDiskInfoCommand();
        RsChangeCommand rschangeCommand = new RsChangeCommand();
        // Each parameter object is kept in a local so the same instance is used both to register
        // the command and to match args[0] later on.
        CommandParameter rschangeParameter = rschangeCommand.GetParameter();
        RsConnectCommand rsconnectCommand = new RsConnectCommand();
        CommandParameter rsconnectParameter = rsconnectCommand.GetParameter();
        RsCreateCommand rscreateCommand = new RsCreateCommand();
        CommandParameter rscreateParameter = rscreateCommand.GetParameter();
        CommandParameter helpParameter = listCommand.GetParameter();
        SyncCommand syncCommand = new SyncCommand();
        CommandParameter syncParameter = syncCommand.GetParameter();
        // Without license commands these five parameters are never registered, so their names fail
        // the Contains check below and are reported as unexpected arguments.
        if (ProductSettings.GetInstance().LicenseCommands)
        {
	        ParameterList().Add(syncParameter);
	        ParameterList().Add(rschangeParameter);
	        ParameterList().Add(rsconnectParameter);
	        ParameterList().Add(rscreateParameter);
	        ParameterList().Add(helpParameter);
        }
        DiagnosticLogCommand plangetCommand = new DiagnosticLogCommand();
        CommandParameter plangetParameter = plangetCommand.GetParameter();
        ParameterList().Add(plangetParameter);
        ExportLogsCommand plandumpCommand = new ExportLogsCommand();
        CommandParameter plandumpParameter = plandumpCommand.GetParameter();
        ParameterList().Add(plandumpParameter);
        RemoteRestoreCommand messageCommand = new RemoteRestoreCommand();
        CommandParameter messageParameter = messageCommand.GetParameter();
        ParameterList().Add(messageParameter);
        NetworkCredentialsRunner listnetworkcredentialsCommand = new NetworkCredentialsRunner();
        CommandParameter listnetworkcredentialsParameter = listnetworkcredentialsCommand.GetParameter();
        ParameterList().Add(listnetworkcredentialsParameter);

        SetDestinationPath(StringTable.LookupString1932());

        // Help is shown for an empty argument list and also when the first token is the
        // destination parameter registered just above. A non-empty arguments string is treated as
        // an error message: it is logged and printed before the help.
        if (args.Length == 0 || (ParameterList().Contains(args[0]) && ParameterList().Find(args[0]) == DestinationParameter))
        {
            if (!string.IsNullOrEmpty(arguments))
            {
                AppLog.LogError(arguments);
                WriteLineFormat(Properties.Resources.strError, arguments);
            }

            WriteLine2(ParameterList().GetHelp());
            return;
        }

        // Any first token not in the list stops here, so every later Matches test only sees known
        // names.
        if (!ParameterList().Contains(args[0]))
        {
            WriteLineFormat(Properties.Resources.strUnexpectedArgument,
                args[0]);
            return;
        }

        // The command name is dropped, so sub-commands receive only their own options; for example
        // {"x", "-a", "1"} becomes {"-a", "1"}.
        List<string> unparsedArgs = new List<string>(args);
        unparsedArgs.RemoveAt(0);


        // The network-credentials command is checked before all others and is started through
        // Execute(false, ...) rather than Run.
        if (listnetworkcredentialsParameter.Matches(args[0]))
        {
            listnetworkcredentialsCommand.Execute(false, unparsedArgs.ToArray());
            return;
        }

        if (ProductSettings.GetInstance().LicenseCommands)
        {
	        if (rschangeParameter.Matches(args[0]))
	        {
	            rschangeCommand.Run(unparsedArgs.ToArray());
	            return;
	        }
        
	        if (rsconnectParameter.Matches(args[0]))
	        {
	            rsconnectCommand.Run(unparsedArgs.ToArray());
	            return;
	        }
	        if (rscreateParameter.Matches(args[0]))
	        {
	            // When arguments is non-empty, rscreate gets it split on single spaces instead of
	            // the remaining tokens. "a b" gives {"a", "b"}, and two spaces in a row give an
	            // empty entry between them.
	            rscreateCommand.Run(string.IsNullOrEmpty(arguments)? unparsedArgs.ToArray(): arguments.Split(new[] {' '}));
	            return;
	        }
        }

        if (helpParameter.Matches(args[0]))
        {
            listCommand.Run(unparsedArgs.ToArray());
            return;
        }

        if (plangetParameter.Matches(args[0]))
        {
            plangetCommand.Run(unparsedArgs.ToArray());
            return;
        }
        if (plandumpParameter.Matches(args[0]))
        {
            plandumpCommand.Run(unparsedArgs.ToArray());
            return;
        }
        if (syncParameter.Matches(args[0]))
        {
            syncCommand.Run(unparsedArgs.ToArray());
            return;
        }

        // This is the last check. A registered token that matches none of these tests ends
        // Dispatch without output.
        if (messageParameter.Matches(args[0]))
        {
            messageCommand.Run(unparsedArgs.ToArray());
        }
    }

    public CommandDispatcher()
    {
    }
}
