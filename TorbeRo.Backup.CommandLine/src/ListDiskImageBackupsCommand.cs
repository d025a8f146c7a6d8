/*
 * Lists disk image backups of an account, with their disks and, on request, their volumes, both as
 * text and as structured output. PrepareRun registers the parameters. CheckMasterPassword
 * validates the account and restore type, resolves the account, and may switch to a restore-only
 * copy pointing at the given backup path. It then creates StorageSession, which RunCommand uses.
 * RunCommand connects any needed network share and selects all, dated or latest backups. Each
 * backup is printed through ListInfo, which also fills BackupOutput. The output is sent only when
 * backups were found, and shares are disconnected at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.DiskImage;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Client.Options;

public class ListDiskImageBackupsCommand : CommandBase
{
    /// <summary>
    /// Set once a share connection has been attempted in RunCommand; it decides whether
    /// DisconnectShares does anything.
    /// </summary>
    private bool sharesConnected;

    #region General
    public override CommandParameter GetParameter()
    {
        CommandParameter parameter = new CommandParameter( StringTable.ListDiskImageBackupsKeyword(), StringTable.ListDiskImageBackupsInfo() + Environment.NewLine );
        parameter.Options.Add( StringTable.ListDiskImageBackupsAlias() );
        return parameter;
    }

    protected override string GetCommandName
    {
        get
        {
            return StringTable.ListDiskImageBackupsName();
        }
    }

    protected override void PrepareRun()
    {
        ParameterRegistry pc = new ParameterRegistry();
        ConnectionParameter = pc.GetParameterInfo( ParameterRegistry.ParameterType.Account );
        ParameterList().Add( ConnectionParameter );
        // ParameterList is passed as the handler, so the restore type and backup date parameters
        // land in the same list as the rest.
        RegisterParameters( ParameterList() );

        BackupPathParameter = new CommandParameter( StringTable.Text340(), StringTable.LookupString1080() );
        ParameterList().Add( BackupPathParameter );

        verboseParameter = new CommandParameter( StringTable.VerboseKeyword(), StringTable.VerboseDescription() );
        ParameterList().Add( verboseParameter );

        guidParameter = new CommandParameter( StringTable.Text305(), StringTable.DiskIdDescription() );
        // The example text embeds a freshly generated Guid, so it differs on each run.
        guidParameter.Example = string.Format( StringTable.DiskIdExampleFormat(), Guid.NewGuid() );
        guidParameter.Options.Add( StringTable.LoadString639() );
        ParameterList().Add( guidParameter );

        requiredOnlyParameter = new CommandParameter( StringTable.LoadString414(), StringTable.RequiredOnlyDescription(), true );
        requiredOnlyParameter.Options.Add( StringTable.RequiredOnlyAlias() );
        ParameterList().Add( requiredOnlyParameter );

        networkShareParameter = new CommandParameter( StringTable.NetworkShareUserKeyword(), StringTable.NetworkShareUserDescription() );
        networkShareParameter.Options.Add( StringTable.LoadString574() );
        networkShareParameter.SetVisible( false );
        ParameterList().Add( networkShareParameter );

        networkPasswordParameter = new CommandParameter( StringTable.NetworkPasswordKeyword(), StringTable.NetworkSharePasswordDescription() );
        networkPasswordParameter.Options.Add( StringTable.Text254() );
        networkPasswordParameter.SetVisible( false );
        networkPasswordParameter.SetMasked( true );
        ParameterList().Add( networkPasswordParameter );

        InitializeCommonParameters();
        base.PrepareRun();
    }
    #endregion general

    protected override void RunCommand()
    {
        RestoreType type;
        List<DiskImageBackup> backups;
        // StorageSession is the session built by CreateSession during CheckMasterPassword.
        IBackupSource source = StorageSession;
        // Share handling applies only when a backup path was given or either connection is
        // restore-only.
        if ( BackupPathParameter.IsSet() || Connection.IsRestoreOnly || source.Connection.IsRestoreOnly )
        {
            if ( ConnectionMapper.IsNetworkShare( source.Connection ) )
            {
                if ( networkShareParameter.IsSet() )
                {
                    string share = ConnectionMapper.GetShare( source.Connection );
                    // Without a password parameter, the password falls back to
                    // StringTable.Text200().
                    string password = networkPasswordParameter.IsSet() ? networkPasswordParameter.GetValue() : StringTable.Text200();
                    NetworkCredentialsSettings netCredentials = new NetworkCredentialsSettings()
                    {
                        Share = share,
                        Login = networkShareParameter.GetValue(),
                        Password = password
                    };
                    // The credentials are added to the engine-wide share list before
                    // FindShareAndConnect is called for the same share.
                    EngineSettings.Instance.NetworkShares.Add( netCredentials );
                }
                EngineSettings.Instance.FindShareAndConnect( ConnectionMapper.GetShare( source.Connection ) );
                sharesConnected = true;
            }
        }

        type = RestoreType.All;
        if ( restoreTypeParameter.IsSet() )
        {
            // Any value other than the by-date keyword maps to Latest. CheckMasterPassword has
            // already rejected values that are neither latest nor by-date.
            type = restoreTypeParameter.GetValue() == StringTable.RestoreTypeByDate() ? RestoreType.ByDate : RestoreType.Latest;
        }
        backups = SelectBackups( type );
        if ( backups != null && backups.Count > 0 )
        {
            foreach ( DiskImageBackup dib in backups )
            {
                WriteNewLine();
                // Only enabled disks are passed on, and the backup time is converted from UTC to
                // local time for display.
                ListInfo( dib.DiskInfo.Where( di => di.Enabled ), dib.IsFull, dib.ModifyDateUTC.ToLocalTime(), dib.Encrypted );
            }
            GetDefaultAccount();
        }
        else
        {
            // On no backups, the error is written and the run finishes unsuccessfully, but shares
            // are still disconnected below.
            ConsoleWriter.WriteError( StringTable.NoBackupsFound() );
            Finish( false );
        }
        DisconnectShares( sharesConnected );
    }

    private void DisconnectShares( bool isNetworkShare )
    {
        if ( isNetworkShare )
        {
            EngineSettings.Instance.DisconnectAllShares();
        }
    }

    /// <summary>
    /// Prints the header lines of one backup and then each disk in it. A new BackupOutput entry is
    /// appended, and its disks and volumes are filled in as they are printed.
    /// </summary>
    private void ListInfo( IEnumerable<DiskInfoCommunication> di, bool isFull, DateTime date, bool encrypted )
    {
        string[] parameters = new string[] {
            StringTable.VolumePathHeader(),
            StringTable.VolumeSupportedHeader(),
            StringTable.VolumeSystemHeader(),
            StringTable.VolumeDriveTypeHeader(),
            StringTable.Text271(),
            StringTable.VolumeIdHeader(),
            StringTable.VolumeSizeHeader(),
            StringTable.VolumeUsedHeader(),
            StringTable.VolumeLabelHeader(),
            StringTable.VolumeBootHeader(),
            StringTable.VolumeActiveHeader(),
            StringTable.VolumeBitLockerHeader()
        };

        string backupType = isFull ? StringTable.FullBackupLabel() : StringTable.IncrementalBackupLabel();
        if ( guidParameter.IsSet() )
        {
            // Guid.Parse throws FormatException on a malformed value, and that exception
            // propagates out of RunCommand.
            Guid guid = Guid.Parse( guidParameter.GetValue() );
            di = di.Where( d => d.DiskId == guid );
            if ( !di.Any() )
            {
                // A disk id that matches no enabled disk in this backup aborts the whole listing
                // with an exception.
                throw new Exception( string.Format( StringTable.NoDiskWithIdFormat(), guid ) );
            }
        }
        string name = DiskInfoSorter.GetDisplayName( di, false );
        WriteLine2( string.Format( Resources.strBackupName, name ) );
        WriteLine2( string.Format( Resources.strBackupDate, date.ToString() ) );
        WriteLine2( string.Format( Resources.strBackupType, backupType ) );
        WriteLine2( string.Format( Resources.strEncrypted, encrypted ) );
        // The type label is padded to 12 characters so the dates line up. Example: a 4-character
        // label gets 8 trailing spaces.
        WriteLine2( backupType.PadRight( 12, ' ' ) + date.ToString() + StringTable.MountedSeparator() +
                     DiskInfoSorter.GetDisplayName( di, false ) );
        // The date is converted back to UTC and formatted with the backup date format for
        // structured output.
        BackupOutput.Backups.Add( new BackupIbbInfo.Ibb( backupType, name, date.ToUniversalTime().ToString( StringTable.BackupDateFormat() ), encrypted ) );
        // Index of the entry just appended; the disks below are added to it.
        int backupNumber = BackupOutput.Backups.Count - 1;
        bool first = true;
        foreach ( DiskInfoCommunication did in di )
        {
            // A blank line separates disks, but none is written before the first.
            if ( first == false )
            {
                WriteRaw( Environment.NewLine );
            }
            first = false;
            IEnumerable<VolumeInfoCommunication> volumes = did.Volumes;
            // With the required-only parameter, only volumes the system requires are kept.
            if ( requiredOnlyParameter.IsSet() )
            {
                volumes = volumes.Where( v => v.RequiredBySystem );
            }

            var lstVolumes = volumes.ToList();
            // The disk's text has its model replaced by a formatted version of itself, followed by
            // the disk id.
            WriteLine2( StringTable.DiskSizeLabel() + did.ToString().Replace( did.Model, string.Format( StringTable.DiskModelFormat(), did.Model ) ) + StringTable.DiskIdLabel() + did.DiskId.ToString() );
            BackupOutput.Backups[backupNumber].Disks.Add( new ListIbbInfo.IbbDisk( did.DiskNumber, did.DriveType, did.Capacity, did.Model, did.DiskId, backupType, date.ToString() ) );
            // Volumes are printed and recorded only in verbose mode, and only enabled ones. Each
            // goes under the disk added last.
            if ( verboseParameter.IsSet() )
            {
                foreach ( VolumeInfoCommunication volume in lstVolumes )
                {
                    if ( volume.Enabled )
                    {
                        WriteTable( StringTable.LoadString650(), ' ', parameters, volume.MountPointsInfo, volume.Supported.ToString(),
                            volume.RequiredBySystem.ToString(), volume.DriveType, volume.FileSystemType.ToString(),
                            volume.WindowsVolumeIdentity.ToString(), volume.LengthString, volume.UsedSpaceString, volume.Label,
                            volume.IsBoot.ToString(), volume.BiosIsActive.ToString(), volume.IsBitLocker.ToString() );
                        BackupOutput.Backups[backupNumber].Disks[BackupOutput.Backups[backupNumber].Disks.Count - 1].Volumes.Add( new ListIbbInfo.Volume( volume.MountPoints, volume.Supported, volume.RequiredBySystem, volume.DriveType, volume.FileSystemType, volume.WindowsVolumeIdentity, volume.Length, volume.UsedSpace, volume.Label, volume.IsBoot, volume.BiosIsActive, volume.IsBitLocker ) );
                    }
                }
            }
        }
    }

    protected override bool CheckMasterPassword()
    {
        BaseConnection connection;
        // Checks run in order and stop at the first failure: account given, restore type and date
        // valid, account resolvable, then the base check.
        if ( !ConnectionParameter.IsSet() )
        {
            ParameterRegistry pc = new ParameterRegistry();
            ConsoleWriter.WriteLineError( Resources.strParameterIsNotSet, pc.GetParameterInfo( ParameterRegistry.ParameterType.Account ).Keyword );
            return false;
        }
        // Latest needs nothing more. By-date needs a date that is set and valid. Any other value
        // is rejected.
        if ( restoreTypeParameter.IsSet() && restoreTypeParameter.GetValue() != StringTable.RestoreTypeLatest() )
        {
            if ( restoreTypeParameter.GetValue() == StringTable.RestoreTypeByDate() )
            {
                if ( !BackupDateParameter.IsSet() )
                {
                    ConsoleWriter.WriteLineError( StringTable.BackupDateNotSet() );
                    return false;
                }
                if ( !BackupDateParameter.HasValidDate() )
                {
                    ConsoleWriter.WriteLineError( StringTable.BackupDateInvalid() );
                    return false;
                }
            }
            else
            {
                ConsoleWriter.WriteLineError( StringTable.RestoreTypeInvalid() );
                return false;
            }
        }
        // A null result keeps any existing Connection; only if that is also null does the check
        // fail below.
        connection = FindAccount( ConnectionParameter, false, false );
        if ( connection != null )
        {
            Connection = connection;
        }
        // The session is created only once; a StorageSession that already exists is left as is.
        if ( StorageSession == null )
        {
            if ( Connection != null )
            {
                if ( NeedsBackupPathRedirect() )
                {
                    // The redirect works on a clone marked restore-only with the given backup
                    // path, so the account's own connection object keeps its settings.
                    BaseConnection restoreConnection = Connection.Clone();
                    restoreConnection.IsRestoreOnly = true;
                    restoreConnection.BackupPath = BackupPathParameter.GetValue();
                    Connection = restoreConnection;
                    EngineSettings.Instance.FindShareAndConnect( ConnectionMapper.GetShare( restoreConnection ) );
                }
                CreateSession( Connection );
            }
            else
            {
                return false;
            }
        }
        return base.CheckMasterPassword();
    }

    private void CreateSession( BaseConnection connection )
    {
        // The session includes Exchange, PostgreSQL and file content as product settings allow.
        // SQL Server, Hyper-V, VMware, MySQL, system state and cloud data are always excluded.
        StorageSession = new RestoreSession( connection );
        StorageSession.IncludeSqlServer = false;
        StorageSession.IncludeExchange = ProductSettings.Instance.IsExchange;
        StorageSession.IncludeHyperV = false;
        StorageSession.IncludeVMware = false;
        StorageSession.IncludeMySql = false;
        StorageSession.IncludeSystemState = false;
        StorageSession.IncludeCloudData = false;
        StorageSession.IncludePostgreSql = ProductSettings.Instance.IsPostgreSQLBackup;
        StorageSession.IncludeFiles = ProductSettings.Instance.IsFileBackup;
    }

    private List<DiskImageBackup> SelectBackups( RestoreType type )
    {
        IBackupSource source = StorageSession;
        // The cache flag is passed both directly and negated, so exactly one of the two options is
        // on.
        DiskImageBackupFactory factory = DiskImageBackupFactory.Create( source.Connection, source.UseCache, !source.UseCache, false );
        List<DiskImageBackup> backups;
        switch ( type )
        {
            case RestoreType.All:
                backups = factory.GetAllBackups();
                break;
            case RestoreType.ByDate:
                // By-date and latest each give a list of zero or one backup. A missing match
                // yields an empty list, which RunCommand reports as no backups found.
                backups = new List<DiskImageBackup>();
                DiskImageBackup datedBackup = factory.GetBackupByDate( BackupDateParameter.GetDateValue() );
                if ( datedBackup != null )
                {
                    backups.Add( datedBackup );
                }
                break;
            case RestoreType.Latest:
                backups = new List<DiskImageBackup>();
                DiskImageBackup latestBackup = factory.GetLatestBackup();
                if ( latestBackup != null )
                {
                    backups.Add( latestBackup );
                }
                break;
            default:
                // Thrown only for a RestoreType value other than the three handled cases.
                throw new ArgumentOutOfRangeException( "type" );
        }
        return backups;
    }

    public void RegisterParameters( ICommandHandler handler )
    {
        restoreTypeParameter = new CommandParameter( StringTable.LookupString1075(), StringTable.RestoreTypeDescription(), StringTable.RestoreTypeArguments() );
        handler.Add( restoreTypeParameter );
        // The description shows the current date twice, once with the short time and once with the
        // long time, as format examples.
        BackupDateParameter = new CommandParameter( StringTable.BackupDateKeyword(), string.Format( StringTable.BackupDateDescriptionFormat(),
            DateTime.Now.ToShortDateString() + StringTable.Text73() + DateTime.Now.ToShortTimeString(),
            DateTime.Now.ToShortDateString() + StringTable.Text73() + DateTime.Now.ToLongTimeString() ) );
        handler.Add( BackupDateParameter );
    }

    /// <summary>
    /// Prints list
    /// </summary>
    /// <param name="outputFormat">Text written before each row</param>
    /// <param name="p">Fill symbol</param>
    /// <param name="user">Attribute names</param>
    /// <param name="p_values">Attribute values</param>
    public void WriteTable( string outputFormat, char p, string[] user, params string[] p_values )
    {
        // Writes nothing in simple format. Otherwise each name and value pair goes on its own
        // line, padded to a common width. Example: with names of lengths 4 and 9, the longest is
        // 9, so the 4-character name gets 6 fill characters and the 9-character name gets 1. An
        // empty name array makes Max throw InvalidOperationException.
        if ( OutputSettings.IsSimpleFormat )
        {
            return;
        }
        if ( p_values.Length != user.Length )
        {
            throw new InvalidOperationException( StringTable.LookupString966() );
        }
        int counter = user.Max( s => s.Length );
        for ( int i = 0; i < user.Length; i++ )
        {
            string us = user[ i ];
            string v = p_values[ i ];
            WriteRaw( outputFormat );
            WriteRaw( us );
            int el = counter - us.Length + 1;
            string tmp_st = new string( p, el );
            WriteRaw( tmp_st );
            WriteRaw( v );
            WriteNewLine();
        }
        // An extra blank line ends the block.
        WriteNewLine();
    }

    /// <summary>
    /// Despite its name, this sends the collected BackupOutput.
    /// </summary>
    public void GetDefaultAccount()
    {
        SendOutput<BackupIbbInfo>( BackupOutput );
    }

    public BackupIbbInfo BackupOutput = new BackupIbbInfo();

    #region parameters
    private CommandParameter verboseParameter;
    /// <summary>
    /// These fields are assigned in PrepareRun or RegisterParameters and are read by
    /// CheckMasterPassword, RunCommand and ListInfo.
    /// </summary>
    protected CommandParameter BackupDateParameter;
    protected CommandParameter restoreTypeParameter;
    protected CommandParameter requiredOnlyParameter;
    protected CommandParameter guidParameter;
    protected CommandParameter networkShareParameter;
    protected CommandParameter networkPasswordParameter;
    #endregion
}
