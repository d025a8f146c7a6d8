/*
 * Builds the table of command-line commands and dispatches a named command to its handler.
 * BuildPlan must run first: it calls the Register...Steps methods in a fixed order, and
 * ProductSettings flags decide which commands they create. Each command's parameter goes through
 * RegisterStep, which records the parameter-to-command pair and passes the parameter to base.A.
 * RunCommand then finds the parameter with base.a and applies the UY.B() check unless the command
 * is exempt. Finally it calls Run on a CommandBase or A on a Dz.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Base.Exceptions;

public class PlanCommandRunner : ICommandHandler
{
    /// <summary>
    /// Created in the constructor, but handed to base.A only as the last act of BuildPlan, after
    /// every command is registered.
    /// </summary>
    public CommandParameter RootItem { get; private set; }

    #region Override methods
    /// <summary>
    /// Each parameter can be registered only once: Dictionary.Add throws ArgumentException on a
    /// duplicate key. Because Add runs first, a rejected parameter never reaches base.A. An
    /// override must still fill m_commandToParams, since RunCommand reads commands back from it.
    /// </summary>
    protected internal virtual void RegisterStep( CommandParameter parameter, object command )
    {
        m_commandToParams.Add( parameter, command );
        base.A( parameter );
    }
    #endregion

    /// <summary>
    /// Maps each registered parameter to its command object. RunCommand tests that object with as
    /// CommandBase and as Dz.
    /// </summary>
    private readonly Dictionary<CommandParameter, object> m_commandToParams = new Dictionary<CommandParameter, object>();

    /// <summary>
    /// Parameters whose commands RunCommand runs without the UY.B() check. Filled only by
    /// RegisterBaseSteps, RegisterPreSteps and RegisterPostSteps.
    /// </summary>
    private readonly List<CommandParameter> m_restoreOnlyCommands = new List<CommandParameter>();

    public PlanCommandRunner()
    {
        RootItem = CommandBase.CreatePathParameter( StringTable.Text0() );
    }

    #region Processing
    /// <summary>
    /// Commands register in the order of these calls. With IsQuickRestoreApp set, the pre and post
    /// groups stop after their first command, so exactly seven commands are registered:
    /// RemoveServiceCommand, LicenseFileCommand, the four trailing commands and EngineInfoCommand.
    /// IsRestoreOnlyMode drops the source group entirely and single commands inside other groups.
    /// </summary>
    public void BuildPlan()
    {
        if ( !ProductSettings.A().IsQuickRestoreApp )
        {
            RegisterBaseSteps();

            if ( !ProductSettings.A().IsRestoreOnlyMode )
            {
                RegisterSourceSteps();
            }

            RegisterStorageSteps();
            RegisterRestoreSteps();
            RegisterVolumeSteps();
            RegisterMaintenanceSteps();
        }

        RegisterPreSteps();
        RegisterPostSteps();

        if ( !ProductSettings.A().IsQuickRestoreApp )
        {
            RegisterLicenseSteps();
        }

        RegisterTrailingSteps();

        // Engine info is registered on every path, after all groups. RootItem goes to base.A only
        // after that.
        EngineInfoCommand engineInfo = new EngineInfoCommand();
        this.RegisterStep( engineInfo.GetParameter(), engineInfo );
        base.A( RootItem );
    }

    protected virtual void RegisterBaseSteps()
    {
        // Registered only for Mbs outside boot-restore mode. It is also added to
        // m_restoreOnlyCommands, so RunCommand skips the UY.B() check for it.
        if ( ProductSettings.A().IsMbs && !ProductSettings.A().IsBootRestoreMode )
        {
            MbsAccountCommand encryptCommand = new MbsAccountCommand();
            CommandParameter encryptCommandParameter = encryptCommand.GetParameter();

            this.RegisterStep( encryptCommandParameter, encryptCommand );
            m_restoreOnlyCommands.Add( encryptCommandParameter );
        }

        // Example: with IsMbs true and IsFileSystemDestinationAvailable false, no
        // AddAccountCommand is registered. Without IsMbs it is always registered.
        if ( !ProductSettings.A().IsMbs || ProductSettings.A().IsFileSystemDestinationAvailable )
        {
            AddAccountCommand addAccount = new AddAccountCommand();
            this.RegisterStep( addAccount.GetParameter(), addAccount );
        }

        // Exactly one edit-account command is registered: EditAccountCommand without Mbs,
        // EditMbsAccountCommand with it.
        CommandBase editAccountOriginal;
        if ( !ProductSettings.A().IsMbs )
        {
            editAccountOriginal = new EditAccountCommand();
        }
        else
        {
            editAccountOriginal = new EditMbsAccountCommand();
        }
        CommandBase editAccount = editAccountOriginal;
        this.RegisterStep( editAccount.GetParameter(), editAccount );

        if ( !ProductSettings.A().IsMbs )
        {
            DeleteAccountCommand deleteAccount = new DeleteAccountCommand();
            this.RegisterStep( deleteAccount.GetParameter(), deleteAccount );
        }

        AccountsCommand accounts = new AccountsCommand();
        this.RegisterStep( accounts.GetParameter(), accounts );
    }

    protected virtual void RegisterSourceSteps()
    {
        PageCache pageCache = new PageCache();
        pageCache.GetParameter();
        this.RegisterStep( pageCache.GetParameter(), pageCache );

        FileBackupPlanEditor fileBackupPlan = new FileBackupPlanEditor();
        this.RegisterStep( fileBackupPlan.GetParameter(), fileBackupPlan );

        EditPlanCommand editPlan = new EditPlanCommand();
        this.RegisterStep( editPlan.GetParameter(), editPlan );

        // Each optional backup kind registers its plan command and its edit command as a pair.
        // Hyper-V is additionally left out in boot-restore mode.
        if ( ProductSettings.A().IsDiskImageBackup )
        {
            DiskImageBackupCommand diskImageBackup = new DiskImageBackupCommand();
            this.RegisterStep( diskImageBackup.GetParameter(), diskImageBackup );

            EditDiskImagePlanCommand editDiskImagePlan = new EditDiskImagePlanCommand();
            this.RegisterStep( editDiskImagePlan.GetParameter(), editDiskImagePlan );
        }

        if ( ProductSettings.A().IsMSSQL )
        {
            DatabaseBackupPlanEditor databaseBackupPlan = new DatabaseBackupPlanEditor();
            this.RegisterStep( databaseBackupPlan.GetParameter(), databaseBackupPlan );

            EditDatabasePlanCommand editDatabasePlan = new EditDatabasePlanCommand();
            this.RegisterStep( editDatabasePlan.GetParameter(), editDatabasePlan );
        }

        if ( ProductSettings.A().IsHyperVBackup && !ProductSettings.A().IsBootRestoreMode )
        {
            HyperVPlanCommand hyperVPlan = new HyperVPlanCommand();
            this.RegisterStep( hyperVPlan.GetParameter(), hyperVPlan );

            EditSimplePlanCommand editSimplePlan = new EditSimplePlanCommand();
            this.RegisterStep( editSimplePlan.GetParameter(), editSimplePlan );
        }
    }

    protected virtual void RegisterStorageSteps()
    {
        // RestoreFilesCommand is registered whenever this group runs. The plan-based restore pair
        // below also needs boot-restore mode to be off.
        RestoreFilesCommand restoreCommand = new RestoreFilesCommand();
        CommandParameter restoreParameter = restoreCommand.GetParameter();
        this.RegisterStep( restoreParameter, restoreCommand );

        if ( !ProductSettings.A().IsBootRestoreMode )
        {
            RestorePlanCommand restorePlan = new RestorePlanCommand();
            this.RegisterStep( restorePlan.GetParameter(), restorePlan );

            EditRestorePlanCommand editRestorePlan = new EditRestorePlanCommand();
            this.RegisterStep( editRestorePlan.GetParameter(), editRestorePlan );
        }

        if ( ProductSettings.A().IsDiskImageBackup )
        {
            RestoreDiskImageCommand restoreDiskImageCommand = new RestoreDiskImageCommand();
            this.RegisterStep( restoreDiskImageCommand.GetParameter(), restoreDiskImageCommand );
        }

        if ( ProductSettings.A().IsMSSQL )
        {
            DatabaseRestoreCommand restoreDatabaseCommand = new DatabaseRestoreCommand();
            this.RegisterStep( restoreDatabaseCommand.GetParameter(), restoreDatabaseCommand );
        }

        if ( ProductSettings.A().IsHyperVBackup && !ProductSettings.A().IsBootRestoreMode )
        {
            RestoreHyperVCommand restoreHyperVCommand = new RestoreHyperVCommand();
            this.RegisterStep( restoreHyperVCommand.GetParameter(), restoreHyperVCommand );
        }
    }

    protected virtual void RegisterRestoreSteps()
    {
        // Outside restore-only mode the delete commands come first. ConsistencyCheckCommand is
        // registered either way.
        if ( !ProductSettings.A().IsRestoreOnlyMode )
        {
            DeleteFilesAndFoldersCommand deleteFiles = new DeleteFilesAndFoldersCommand();
            this.RegisterStep( deleteFiles.GetParameter(), deleteFiles );

            DeleteBackupPlanCommand deleteCommand = new DeleteBackupPlanCommand();
            this.RegisterStep( deleteCommand.GetParameter(), deleteCommand );

            if ( ProductSettings.A().IsDiskImageBackup )
            {
                DeleteImageBackupCommand deleteDiskImageCommand = new DeleteImageBackupCommand();
                this.RegisterStep( deleteDiskImageCommand.GetParameter(), deleteDiskImageCommand );
            }
        }

        ConsistencyCheckCommand consistencyCheck = new ConsistencyCheckCommand();
        this.RegisterStep( consistencyCheck.GetParameter(), consistencyCheck );
    }

    protected virtual void RegisterVolumeSteps()
    {
        ListBackupsCommand listBackups = new ListBackupsCommand();
        this.RegisterStep( listBackups.GetParameter(), listBackups );

        // Needs three conditions at once: Hyper-V backup on, and both boot-restore mode and
        // restore-only mode off.
        if ( ProductSettings.A().IsHyperVBackup && !ProductSettings.A().IsBootRestoreMode && !ProductSettings.A().IsRestoreOnlyMode )
        {
            HyperVClusterListCommand hvCommand = new HyperVClusterListCommand();
            this.RegisterStep( hvCommand.GetParameter(), hvCommand );
        }

        ListBackupPrefixesCommand listPrefixes = new ListBackupPrefixesCommand();
        this.RegisterStep( listPrefixes.GetParameter(), listPrefixes );

        if ( ProductSettings.A().IsDiskImageBackup )
        {
            Er diskImageCommand = new Er();
            this.RegisterStep( diskImageCommand.GetParameter(), diskImageCommand );

            ListDiskImageBackupsCommand listDiskImageBackups = new ListDiskImageBackupsCommand();
            CommandParameter listDiskImageBackupsParam = listDiskImageBackups.GetParameter();
            // D(false) is applied before RegisterStep, so the parameter is already changed when it
            // is registered. The pre and post groups do the same for several of their parameters.
            listDiskImageBackupsParam.D( false );
            this.RegisterStep( listDiskImageBackupsParam, listDiskImageBackups );
        }
    }

    protected virtual void RegisterMaintenanceSteps()
    {
        ListNetworkCredentialsCommand listCredentials = new ListNetworkCredentialsCommand();
        this.RegisterStep( listCredentials.GetParameter(), listCredentials );

        AddNetworkCredentialsCommand addCredentials = new AddNetworkCredentialsCommand();
        this.RegisterStep( addCredentials.GetParameter(), addCredentials );

        DeleteNetworkCredentialsCommand deleteCredentials = new DeleteNetworkCredentialsCommand();
        this.RegisterStep( deleteCredentials.GetParameter(), deleteCredentials );
    }

    protected virtual void RegisterTrailingSteps()
    {
        DiagnosticLogCommand diagnosticLog = new DiagnosticLogCommand();
        this.RegisterStep( diagnosticLog.GetParameter(), diagnosticLog );

        LicenseCommand license = new LicenseCommand();
        this.RegisterStep( license.GetParameter(), license );

        SendSupportFeedbackCommand supportFeedback = new SendSupportFeedbackCommand();
        this.RegisterStep( supportFeedback.GetParameter(), supportFeedback );

        ExportLogsCommand exportLogs = new ExportLogsCommand();
        this.RegisterStep( exportLogs.GetParameter(), exportLogs );
    }

    protected virtual void RegisterPreSteps()
    {
        // Comes before the quick-restore return, so it is the only pre step a quick-restore app
        // gets.
        RemoveServiceCommand removeService = new RemoveServiceCommand();
        CommandParameter removeServiceParam = removeService.GetParameter();
        removeServiceParam.D( false );
        this.RegisterStep( removeServiceParam, removeService );

        if ( ProductSettings.A().IsQuickRestoreApp )
        {
            return;
        }

        eL settingsCommand = new eL();
        this.RegisterStep( settingsCommand.GetParameter(), settingsCommand );

        ResetSettingsCommand resetSettings = new ResetSettingsCommand();
        this.RegisterStep( resetSettings.GetParameter(), resetSettings );

        LicenseCommand2 license2 = new LicenseCommand2();
        CommandParameter license2Param = license2.GetParameter();
        this.RegisterStep( license2Param, license2 );
        // Exempt from the UY.B() check in RunCommand.
        m_restoreOnlyCommands.Add( license2Param );

        // Rebranded products add two commands, and only the folder removal is exempt from the
        // UY.B() check.
        if ( ProductSettings.A().IsRebranded )
        {
            RemoveFolderCommand removeFolder = new RemoveFolderCommand();
            CommandParameter removeFolderParam = removeFolder.GetParameter();
            removeFolderParam.D( false );
            this.RegisterStep( removeFolderParam, removeFolder );
            m_restoreOnlyCommands.Add( removeFolderParam );

            CleanupCommand cleanup = new CleanupCommand();
            cleanup.GetParameter().D( false );
            this.RegisterStep( cleanup.GetParameter(), cleanup );
        }

        ExportPlansCommand exportPlans = new ExportPlansCommand();
        this.RegisterStep( exportPlans.GetParameter(), exportPlans );

        BackupPathReassigner backupPathReassigner = new BackupPathReassigner();
        this.RegisterStep( backupPathReassigner.GetParameter(), backupPathReassigner );

        Eo optionsCommand = new Eo();
        this.RegisterStep( optionsCommand.GetParameter(), optionsCommand );

        // Registered only when AllowMySMTP is set.
        if ( ProductSettings.A().AllowMySMTP )
        {
            EmailNotificationCommand testEmailSending = new EmailNotificationCommand();
            this.RegisterStep( testEmailSending.GetParameter(), testEmailSending );
        }
    }

    protected virtual void RegisterLicenseSteps()
    {
        // Loading and showing a license need LicenseCommands to be set and boot-restore mode to be
        // off. EP and ER are registered whenever this group runs.
        if ( ProductSettings.A().LicenseCommands && !ProductSettings.A().IsBootRestoreMode )
        {
            EQ loadLicense = new EQ();
            this.RegisterStep( loadLicense.GetParameter(), loadLicense );

            Ep showLicense = new Ep();
            this.RegisterStep( showLicense.GetParameter(), showLicense );
        }

        EP getLicense = new EP();
        this.RegisterStep( getLicense.GetParameter(), getLicense );

        ER createFreeAccount = new ER();
        this.RegisterStep( createFreeAccount.GetParameter(), createFreeAccount );
    }

    protected virtual void RegisterPostSteps()
    {
        // Registered and exempted from the UY.B() check before the quick-restore return, so a
        // quick-restore app still has it.
        LicenseFileCommand licenseFile = new LicenseFileCommand();
        CommandParameter licenseFileParam = licenseFile.GetParameter();
        this.RegisterStep( licenseFileParam, licenseFile );
        m_restoreOnlyCommands.Add( licenseFileParam );

        if ( ProductSettings.A().IsQuickRestoreApp )
        {
            return;
        }

        UninstallClientCommand uninstallClient = new UninstallClientCommand();
        CommandParameter uninstallClientParam = uninstallClient.GetParameter();
        uninstallClientParam.D( false );
        this.RegisterStep( uninstallClientParam, uninstallClient );
        // Uninstall, and console management below, are also exempt from the UY.B() check.
        m_restoreOnlyCommands.Add( uninstallClientParam );

        RunPlanCommand runPlan = new RunPlanCommand();
        this.RegisterStep( runPlan.GetParameter(), runPlan );

        PlanRunCommand planRun = new PlanRunCommand();
        this.RegisterStep( planRun.GetParameter(), planRun );

        RemoteRestoreCommand remoteRestore = new RemoteRestoreCommand();
        this.RegisterStep( remoteRestore.GetParameter(), remoteRestore );

        PlanStatusCommand planStatus = new PlanStatusCommand();
        this.RegisterStep( planStatus.GetParameter(), planStatus );

        ConsoleManagementCommand consoleManagement = new ConsoleManagementCommand();
        CommandParameter consoleManagementParam = consoleManagement.GetParameter();
        this.RegisterStep( consoleManagementParam, consoleManagement );
        m_restoreOnlyCommands.Add( consoleManagementParam );

        if ( !ProductSettings.A().IsMbs && !ProductSettings.A().IsBootRestoreMode )
        {
            OpenLogCommand openLog = new OpenLogCommand();
            this.RegisterStep( openLog.GetParameter(), openLog );
        }

        if ( !ProductSettings.A().IsBootRestoreMode )
        {
            TorbeRo.Backup.CommandLine.Commands.ReRegisterVSS reRegisterVss = new TorbeRo.Backup.CommandLine.Commands.ReRegisterVSS();
            this.RegisterStep( reRegisterVss.GetParameter(), reRegisterVss );
        }

        // Recovery needs restore-only mode off. Disk info, restore, test and version export are
        // registered whenever disk-image backup is on.
        if ( ProductSettings.A().IsDiskImageBackup )
        {
            if ( !ProductSettings.A().IsRestoreOnlyMode )
            {
                RecoveryCommand recovery = new RecoveryCommand();
                this.RegisterStep( recovery.GetParameter(), recovery );
            }

            DumpDiskInfoCommand dumpDiskInfo = new DumpDiskInfoCommand();
            this.RegisterStep( dumpDiskInfo.GetParameter(), dumpDiskInfo );

            DiskImageRestoreCommand diskImageRestore = new DiskImageRestoreCommand();
            this.RegisterStep( diskImageRestore.GetParameter(), diskImageRestore );

            DiskImageTestCommand diskImageTest = new DiskImageTestCommand();
            this.RegisterStep( diskImageTest.GetParameter(), diskImageTest );

            ExportDiskImageVersionsCommand diskImageRestore2 = new ExportDiskImageVersionsCommand();
            this.RegisterStep( diskImageRestore2.GetParameter(), diskImageRestore2 );
        }

        // These four are registered in every configuration that is not a quick-restore app.
        ShrinkDatabaseCommand shrinkDatabase = new ShrinkDatabaseCommand();
        this.RegisterStep( shrinkDatabase.GetParameter(), shrinkDatabase );

        CopyMoveCommand copyMove = new CopyMoveCommand();
        this.RegisterStep( copyMove.GetParameter(), copyMove );

        ConvertToNbfCommand convertToNbf = new ConvertToNbfCommand();
        this.RegisterStep( convertToNbf.GetParameter(), convertToNbf );

        ServiceResetCommand serviceReset = new ServiceResetCommand();
        this.RegisterStep( serviceReset.GetParameter(), serviceReset );
    }
    #endregion //Processing

    #region External interface
    /// <summary>
    /// Returns 1 when base.a finds no parameter for the name. Otherwise the parameter must be a key
    /// in m_commandToParams, because the indexer throws KeyNotFoundException for one that was never
    /// registered.
    /// </summary>
    public int RunCommand( string command, List<string> commandArgs )
    {
        int cmdResult = 0;
        CommandParameter cmd = base.a( command );
        if ( cmd == null )
        {
            return 1;
        }

        bool isInRestoreOnlyMode = m_restoreOnlyCommands.Contains( cmd );
        // A command outside m_restoreOnlyCommands is refused when UY.B() returns non-empty text.
        // In that case SignatureDoesNotMatchException is thrown with the resource message, a
        // newline and that text.
        if ( !isInRestoreOnlyMode )
        {
            string isWrong = UY.B();

            if ( !string.IsNullOrEmpty( isWrong ) )
            {
                // Both base.A calls run before the throw, so their effects stay even though the
                // command never runs.
                base.A( true );

                base.A( commandArgs.ToArray(), false );

                throw new SignatureDoesNotMatchException( Resources.strUnauthorizedChangesInConfigurationFilesWereDetected + Environment.NewLine + isWrong );
            }
        }

        object simpleCommandInterface   = m_commandToParams[cmd];
        CommandBase simpleCommand       = simpleCommandInterface as CommandBase;
        Dz connectedCommand             = simpleCommandInterface as Dz;

        // A CommandBase runs with the argument array, and its GetDefaultAccount value, cast to
        // int, becomes the result. A Dz receives the arguments through A and the result stays 0,
        // as it does for an object that is neither type.
        if ( simpleCommand != null )
        {
            simpleCommand.Run( commandArgs.ToArray() );
            cmdResult = (int)simpleCommand.GetDefaultAccount();
        }
        else if ( connectedCommand != null )
        {
            connectedCommand.A( commandArgs.ToArray() );
        }

        // Logged only for a non-null command object, and only if Run or A returned without
        // throwing.
        if ( simpleCommandInterface != null )
        {
            AppLog.LogInfoFormat( StringTable.Text1(), command );
        }

        return cmdResult;
    }
    #endregion
}
