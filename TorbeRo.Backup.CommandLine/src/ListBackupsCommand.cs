/*
 * Browses a backup storage and prints its content: backups, archive views, items and their
 * parents. PrepareRun registers the parameters, and some are added only when product settings
 * allow, so those can be null. RunCommand joins the set parameters into a backslash-separated
 * prefix and configures an ArchiveBrowser. It passes the prefix to ApplyPrefix, which returns the
 * listed items and the current item. The parents of the current item are printed first. The items
 * are then either serialized as simple-format output or printed as console tables through
 * visitors. BitLocker and archive passwords that the browser asks for are answered from parameters
 * by OnPasswordRequired.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.CommandLine.Visitors;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.SuperBrowserEnvironment;

public partial class ListBackupsCommand : CommandBase
{
    #region General
    protected override string GetCommandName { get { return StringTable.ListBackupsName(); } }

    public override CommandParameter GetParameter()
    {
        return new CommandParameter( StringTable.ListBackupsKeyword(), StringTable.ListBackupsInfo() );
    }

    /// <summary>
    /// True unless the generation parameter exists and is set. Without archive support that
    /// parameter is null, so generations are always hidden.
    /// </summary>
    private bool HideArchiveGeneration
    {
        get { return NotHideArchiveGeneration == null || !NotHideArchiveGeneration.IsSet(); }
    }

    /// <summary>
    /// True only when a backup path was given; it drives AlwaysShowPrefixLevel in both the browser
    /// and the parent listing.
    /// </summary>
    bool IsAlwaysShowPrefixLevelSet()
    {
        if ( BackupPathParameter != null )
            return BackupPathParameter.IsSet();
        return false;
    }
    /// <summary>
    /// Returns a constant true, so ShowAllPrefixes is always on.
    /// </summary>
    bool IsRealAlwaysShowPrefixLevel()
    {
        return true;
    }

    protected override void PrepareRun()
    {
        ParameterRegistry pc = new ParameterRegistry();
        ConnectionParameter = pc.GetParameterInfo( ParameterRegistry.ParameterType.Account );
        ParameterList().Add( ConnectionParameter );

        BackupPathParameter = new CommandParameter( StringTable.Text311(), StringTable.BackupPathDescription() );
        BackupPathParameter.Options.Add( StringTable.BackupPathAlias() );
        ParameterList().Add( BackupPathParameter );

        // Besides filtering the content, setting this parameter stops BuildPrefix right after the
        // backup path segment.
        BackupsOnly = new CommandParameter( StringTable.LoadString414(), StringTable.BackupsOnlyDescription() );
        BackupsOnly.Options.Add( StringTable.BackupsOnlyAlias() );
        ParameterList().Add( BackupsOnly );

        // Without archive support, ArchiveView, NotHideArchiveGeneration and FullsOnly stay null.
        // AppendSegment and HideArchiveGeneration check for null for that reason.
        if ( ProductSettings.Instance.IsArchiveSupport )
        {
            BackupsOnly.Context = StringTable.BackupsOnlyContext();

            ArchiveView = new CommandParameter( StringTable.ArchiveViewKeyword(), StringTable.ArchiveViewDescription() );
            ArchiveView.Options.Add( StringTable.LookupString1085() );
            ParameterList().Add( ArchiveView );

            NotHideArchiveGeneration = new CommandParameter( StringTable.GenerationKeyword(), StringTable.GenerationDescription() );
            NotHideArchiveGeneration.Options.Add( StringTable.GenerationAlias() );
            ParameterList().Add( NotHideArchiveGeneration );

            FullsOnly = new CommandParameter( StringTable.FullsOnlyKeyword(), StringTable.FullsOnlyDescription() );
            FullsOnly.Options.Add( StringTable.LookupString1088() );
            ParameterList().Add( FullsOnly );
        }

        // These hidden parameters exist only when the product backs up that kind of machine and is
        // not in boot restore mode; otherwise they stay null.
        if ( ProductSettings.Instance.IsHyperVBackup && !ProductSettings.Instance.IsBootRestoreMode )
        {
            IsHyperVBackup = new CommandParameter( StringTable.HyperVKeyword(), StringTable.HyperVDescription() );
            IsHyperVBackup.Options.Add( StringTable.HyperVAlias() );
            IsHyperVBackup.SetVisible( false );
            ParameterList().Add( IsHyperVBackup );
        }

        if ( ProductSettings.Instance.IsVMwareBackup && !ProductSettings.Instance.IsBootRestoreMode )
        {
            IsVMWareBackup = new CommandParameter( StringTable.VMwareKeyword(), StringTable.VMwareDescription() );
            IsVMWareBackup.Options.Add( StringTable.VMwareAlias() );
            IsVMWareBackup.SetVisible( false );
            ParameterList().Add( IsVMWareBackup );
        }

        ItemId = new CommandParameter( StringTable.Text305(), StringTable.ItemIdDescription() );
        ItemId.Options.Add( StringTable.LookupString979() );
        ParameterList().Add( ItemId );

        ItemName = new CommandParameter( StringTable.LoadString408(), StringTable.ItemNameDescription() );
        ItemName.Options.Add( StringTable.LookupString978() );
        ParameterList().Add( ItemName );

        // The description is formatted with a backslash, the same separator AppendSegment puts
        // between segments.
        RelativePath = new CommandParameter( StringTable.RelativePathKeyword(), string.Format( StringTable.RelativePathDescriptionFormat(), '\\' ) );
        ParameterList().Add( RelativePath );

        NetworkUser = new CommandParameter( StringTable.Text242(), StringTable.NetworkUserDescription() );
        NetworkUser.Options.Add( StringTable.LoadString574() );
        NetworkUser.SetVisible( false );
        ParameterList().Add( NetworkUser );

        NetworkPassword = new CommandParameter( StringTable.NetworkPasswordKeyword(), StringTable.NetworkPasswordDescription() );
        NetworkPassword.Options.Add( StringTable.Text254() );
        NetworkPassword.SetVisible( false );
        NetworkPassword.SetMasked( true );
        ParameterList().Add( NetworkPassword );

        BitLockerPassword = new CommandParameter( StringTable.BitLockerPasswordKeyword(), StringTable.BitLockerPasswordDescription() );
        BitLockerPassword.SetMasked( true );
        ParameterList().Add( BitLockerPassword );

        ArchivePassword = new CommandParameter( StringTable.LookupString922(), StringTable.ArchivePasswordDescription() );
        ArchivePassword.SetMasked( true );
        ParameterList().Add( ArchivePassword );

        ProvideAccessKey = new CommandParameter( StringTable.ProvideAccessKeyKeyword(), StringTable.ProvideAccessKeyDescription() );
        ProvideAccessKey.SetVisible( false );
        ParameterList().Add( ProvideAccessKey );

        // The common parameters go in after all command-specific ones and before base.PrepareRun.
        InitializeCommonParameters();
        base.PrepareRun();
    }
    #endregion General

    protected override void RunCommand()
    {
        EngineSettings.Instance.Proxer.ApplyProxy();

        // The prefix is built from the parameter values before the browser is created and is then
        // handed to ApplyPrefix.
        string prefix = BuildPrefix();
        using ( ArchiveBrowser browser = new ArchiveBrowser() )
        {
            CancelToken cancelToken = new CancelToken();
            try
            {
                browser.SuperBrowserEnvironment.HideArchiveGeneration = HideArchiveGeneration;
                // With no backup path the browser starts from the prefix level and does not force
                // that level to be shown.
                browser.SuperBrowserEnvironment.ShowAllPrefixes = IsRealAlwaysShowPrefixLevel();
                browser.SuperBrowserEnvironment.AlwaysShowPrefixLevel = IsAlwaysShowPrefixLevelSet();
                browser.SuperBrowserEnvironment.StartFromPrefix = !BackupPathParameter.IsSet();
                // The handler is detached in finally, so it does not stay subscribed after this
                // run, even after an exception.
                browser.PasswordRequired += OnPasswordRequired;

                // Plain backups mode is forced either when asked for or when archives are not
                // supported at all.
                if ( BackupsOnly.IsSet() || !ProductSettings.Instance.IsArchiveSupport )
                {
                    browser.SuperBrowserEnvironment.ContentMode = ContentKinds.Backups;
                }

                BackupItem di;
                // di receives the item the prefix points to, which may be null.
                IEnumerable<BackupItem> backups = ApplyPrefix( prefix, browser, out di, cancelToken );

                // The parents of the current item are printed before the item listing.
                OutputCurrent( di, prefix );

                // Example: a prefix pointing at a single backup with no children yields an empty
                // list, so that backup itself is listed instead.
                if ( !backups.Any() && di != null )
                {
                    backups = new BackupItem[] { di };
                }
                if ( OutputSettings.IsSimpleFormat )
                {
                    PrintSimpleFormatResults( browser, backups, cancelToken );
                }
                else
                {
                    OutputResult( browser, backups, cancelToken );
                }
                // Access key roots are sent after the listing, computed from the current item and
                // the listed items.
                if ( ProvideAccessKey.IsSet() )
                {
                    ConsoleOutput.Send( ArchiveBrowser.GetRootsToExportAccessKeys( di, backups ) );
                }
            }
            catch ( PasswordNotSpecifiedException )
            {
                Finish( false );
            }
            catch ( Exception ex )
            {
                ConsoleWriter.WriteLineError( ex.Message );
                AppLog.LogError( ex );
                Finish( false );
            }
            finally
            {
                browser.PasswordRequired -= OnPasswordRequired;
            }
        }
    }

    #region output
    /// <summary>
    /// Prints the items as console tables. Each GroupChanged event prints what the visitor has
    /// gathered so far, and one final table is printed after all items. Null entries are skipped
    /// and do not advance OrderNumber, so numbering starts at 1 for the first non-null item.
    /// </summary>
    void OutputResult( ArchiveBrowser browser, IEnumerable<BackupItem> backups, CancelToken cancelToken )
    {
        ConsoleListsVisitor visitor = new ConsoleListsVisitor();
        visitor.HideArchiveGeneration = browser.SuperBrowserEnvironment.HideArchiveGeneration;
        visitor.AlwaysShowPrefixLevel = browser.SuperBrowserEnvironment.AlwaysShowPrefixLevel;
        visitor.GroupChanged += delegate
        {
            DataTable _dataTable = visitor.GetDataToDisplay();
            // A group with no data prints the no-objects text instead of an empty table.
            if ( _dataTable == null )
            {
                ConsoleWriter.WriteLine( StringTable.NoObjectsFound() );
                return;
            }

            TableWriter.WriteTable( _dataTable, TableDisplayMode.Print, false, _dataTable.TableName );
        };

        visitor.OrderNumber = 0;
        if ( backups.Any() )
        {
            foreach ( BackupItem backupItem in backups )
            {
                if ( backupItem == null )
                {
                    continue;
                }

                visitor.OrderNumber++;
                backupItem.Accept( visitor );
            }

            DataTable dataToDisplay = visitor.GetDataToDisplay();

            TableWriter.WriteTable( dataToDisplay, TableDisplayMode.Print, false, dataToDisplay.TableName );
        }
        else
        {
            // An empty item list prints only the no-objects text and no table.
            ConsoleWriter.WriteLine( StringTable.NoObjectsFound() );
        }
    }

    /// <summary>
    /// Used in simple format. One OutputCollector gathers every item, honoring the same
    /// generation-hiding flag as the browser. The result is serialized to the configured content
    /// type, and the content type and then the data are written to standard output.
    /// </summary>
    private void PrintSimpleFormatResults( ArchiveBrowser superBrowser, IEnumerable<BackupItem> backups, CancelToken cancelToken )
    {
        var visitor = new OutputCollector();
        visitor.SetGenerationPending( superBrowser.SuperBrowserEnvironment.HideArchiveGeneration );
        var orderNumber = 0;
        foreach ( var backup in backups )
        {
            orderNumber++;
            backup.Accept( visitor );
        }

        // The serialized text is stored in OutputSettings.SimpleFormat before it is written out.
        OutputSettings.SimpleFormat = visitor.Serialize( OutputSettings.SimpleFormatContentType );

        CommandOutput.ToOutputContentType( OutputSettings.SimpleFormatContentType, OutputType.StdOut );
        CommandOutput.ToOutput( OutputSettings.SimpleFormat, OutputSettings.SimpleFormatContentType, OutputType.StdOut );
    }

    /// <summary>
    /// Prints the parent chain of the current item with the same generation and prefix-level flags
    /// as the main listing; a null item prints nothing.
    /// </summary>
    void OutputCurrent( BackupItem backupItem, string currentPath )
    {
        if ( backupItem == null )
        {
            return;
        }
        ParentListVisitor parentVisitor = new ParentListVisitor();
        parentVisitor.HideArchiveGeneration = HideArchiveGeneration;
        parentVisitor.AlwaysShowPrefixLevel = IsAlwaysShowPrefixLevelSet();
        backupItem.Accept( parentVisitor );
    }

    /// <summary>
    /// Supplies a BitLocker or encryption password from the matching parameter, or cancels the
    /// request with a message. A repeated request first sets the wrong-password message, and
    /// nothing clears it later. Example: on a second BitLocker request with the parameter set, the
    /// password is assigned and the request is still cancelled, which stops the browser from
    /// retrying with the same value.
    /// </summary>
    private void OnPasswordRequired( object sender, PasswordRequest request )
    {
        string message = null;
        if ( request.IsRepeated )
        {
            if ( request.PasswordType == PasswordTypes.Bitlocker )
            {
                message = StringTable.WrongBitLockerPassword();
            }
            else if ( request.PasswordType == PasswordTypes.Encryption )
            {
                message = StringTable.WrongArchivePassword();
            }
        }

        if ( request.PasswordType == PasswordTypes.Bitlocker )
        {
            if ( BitLockerPassword.IsSet() )
            {
                request.Password = new BitlockerPassword() { Value = BitLockerPassword.GetValue() };
            }
            else
            {
                // A first BitLocker request with no parameter set is cancelled with the
                // not-specified message.
                message = StringTable.BitLockerPasswordNotSpecified();
            }
        }
        else if ( request.PasswordType == PasswordTypes.Encryption )
        {
            if ( ArchivePassword.IsSet() )
            {
                EncryptionPassword password = new EncryptionPassword();
                password.Value = ArchivePassword.GetValue();
                request.Password = password;
            }
            else
            {
                message = StringTable.ArchivePasswordNotSpecified();
            }
        }

        // Requests of any other password type get no password and are not cancelled.
        if ( message != null )
        {
            ConsoleWriter.WriteLine( message );
            request.Cancel = true;
        }
    }
    #endregion output

    #region content

    /// <summary>
    /// Builds prefix
    /// </summary>
    /// <returns></returns>
    string BuildPrefix()
    {
        // Segments are joined in a fixed order: account, backup path, then the remaining
        // parameters. Example: account "acc", backup path "p" and item id "7" give "acc\p\7".
        // Without an account, the path starts with "p" and has no leading separator.
        StringBuilder sb = new StringBuilder();
        if ( ConnectionParameter.IsSet() )
        {
            sb.Append( ConnectionParameter.GetValue() );
        }
        AppendSegment( BackupPathParameter, sb );
        // Backups-only mode keeps only the account and backup path segments.
        if ( BackupsOnly.IsSet() )
        {
            return sb.ToString();
        }
        AppendSegment( ArchiveView, sb );
        AppendSegment( NotHideArchiveGeneration, sb );
        AppendSegment( IsHyperVBackup, sb );
        AppendSegment( IsVMWareBackup, sb );
        AppendSegment( FullsOnly, sb );
        AppendSegment( ItemId, sb );
        AppendSegment( ItemName, sb );
        AppendSegment( RelativePath, sb );
        return sb.ToString();
    }

    void AppendSegment( CommandParameter parameter, StringBuilder sb )
    {
        // Null parameters, which were never registered, and unset parameters add nothing.
        if ( parameter != null && parameter.IsSet() )
        {
            // The separator goes only between segments, never at the start.
            if ( sb.Length > 0 )
            {
                sb.Append( '\\' );
            }
            sb.Append( parameter.GetValue() );
        }
    }

    #endregion content

    #region parameters

    CommandParameter BackupsOnly { get; set; }

    CommandParameter ArchiveView { get; set; }

    CommandParameter NotHideArchiveGeneration { get; set; }

    CommandParameter FullsOnly { get; set; }

    CommandParameter IsHyperVBackup { get; set; }

    CommandParameter IsVMWareBackup { get; set; }

    CommandParameter ItemId { get; set; }

    CommandParameter ItemName { get; set; }

    CommandParameter RelativePath { get; set; }

    CommandParameter NetworkUser { get; set; }

    CommandParameter NetworkPassword { get; set; }

    CommandParameter BitLockerPassword { get; set; }

    CommandParameter ArchivePassword { get; set; }

    CommandParameter ProvideAccessKey { get; set; }

    #endregion parameters
}
