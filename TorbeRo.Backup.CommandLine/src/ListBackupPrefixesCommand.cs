/*
 * Lists the backup path prefixes stored under one account and marks the one the account currently
 * uses. RunCommand applies the proxy, resolves the account from the account parameter, and checks
 * that the connection is valid. It then reads all backup paths and writes one line per path. In
 * simple format the same entries are also collected into PrefixesOutput, which is sent at the end.
 * Any failure while resolving the account, checking the connection or reading the paths ends the
 * run unsuccessfully before any paths are listed.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.Engine;

public class ListBackupPrefixesCommand : CommandBase
{
    public override CommandParameter GetParameter()
    {
        return new CommandParameter( StringTable.ListPrefixesKeyword(), StringTable.ListPrefixesInfo() );
    }

    protected override void PrepareRun()
    {
        ParameterRegistry pc = new ParameterRegistry();
        ConnectionParameter = pc.GetParameterInfo( ParameterRegistry.ParameterType.Account );
        ParameterList().Add( ConnectionParameter );
        // The common parameters are added after the account parameter and before base.PrepareRun.
        InitializeCommonParameters();
        base.PrepareRun();
    }

    protected override string GetCommandName
    {
        get { return StringTable.ListPrefixesName(); }
    }

    protected override void RunCommand()
    {
        EngineSettings.Instance.Proxer.ApplyProxy();
        // A null result means the account could not be resolved, and the command ends
        // unsuccessfully.
        Connection = FindAccount( ConnectionParameter, false, false );
        if ( Connection == null )
        {
            Finish( false );
            return;
        }
        PrefixesOutput.Account.Name = Connection.DisplayName;
        PrefixesOutput.Account.ID = Connection.ID;
        IBackupSource w = new RestoreSession( Connection );

        try
        {
            // If IsValid returns false, no message is written and listing continues; only an
            // exception aborts here.
            if ( w.Connection.IsValid() )
            {
                PrefixesOutput.Account.Connection = StringTable.ConnectionValid();
                WriteLine2( StringTable.ConnectionEstablished() );
            }
        }
        catch ( Exception ex )
        {
            ConsoleWriter.WriteLineError( StringTable.Text237(), ex.Message );
            Finish( false );
            return;
        }

        IEnumerable<string> ie;
        try
        {
            ie = w.Connection.GetAllBackupPaths();
        }
        catch ( Exception ex )
        {
            ConsoleWriter.WriteLineError( StringTable.CantFetchPathsFormat(), ex.Message );
            Finish( false );
            return;
        }
        WriteLine2( StringTable.PathsHeader() );
        int counter = 0;
        foreach ( string p in ie )
        {
            counter++;
            // Entries are collected for structured output only in simple format, while the text
            // line is written in every case.
            if ( OutputSettings.IsSimpleFormat )
            {
                PrefixesOutput.Prefixes.Add( new PrefixInfo( p, p == w.Connection.BackupPath ) );
            }
            // A path equal to the connection's BackupPath gets the current-prefix mark appended.
            WriteLineFormat( StringTable.PrefixLineFormat(), StringTable.Text200(), p + ( p == w.Connection.BackupPath ? StringTable.CurrentPrefixMark() : StringTable.Text200() ) );
        }
        // Example: a writable account with no stored paths still gets one line, its own BackupPath
        // marked as current. A restore-only account with no paths lists nothing.
        if ( counter == 0 && w.Connection.IsRestoreOnly == false )
        {
            if ( OutputSettings.IsSimpleFormat )
            {
                PrefixesOutput.Prefixes.Add( new PrefixInfo( w.Connection.BackupPath, true ) );
            }
            WriteLineFormat( StringTable.PrefixLineFormat(), StringTable.Text200(), w.Connection.BackupPath + StringTable.CurrentPrefixMark() );
        }
        // Despite its name, this sends the collected PrefixesOutput.
        GetDefaultAccount();
    }

    public void GetDefaultAccount()
    {
        SendOutput<PrefixesInfo>( PrefixesOutput );
    }

    public PrefixesInfo PrefixesOutput = new PrefixesInfo();
}
