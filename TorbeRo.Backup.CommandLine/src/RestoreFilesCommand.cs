/*
 * Runs a command-line restore of chosen files and folders from a cloud backup account, and
 * collects everything it reports into RestoreOutput. PrepareRun registers the account and a
 * required encryption-password parameter, and OnPreRun adds their help text. CheckMasterPassword
 * resolves the account before RunCommand uses it. RunCommand checks the bucket, then looks up each
 * requested path first as a file and then as a folder. It configures a RestoreJob from the flags
 * and runs it, with FailedFile recording each per-file failure. The filled RestoreOutput is sent
 * as output only when RunCommand reaches its end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using System.IO;

/// <summary>
/// Class restores files/folders from cloud 
/// </summary>
public class RestoreFilesCommand : RestoreCommand
{
    /// <summary>
    /// Shared result object filled by RunCommand and FailedFile and sent by GetDefaultAccount;
    /// early exits through Finish(false) leave it unsent.
    /// </summary>
    public RestoreInfo RestoreOutput = new RestoreInfo();

    /// <summary>
    /// Builds the help entry for this command and lists its two positional parameter names.
    /// </summary>
    public override CommandParameter GetParameter()
    {
        CommandParameter command = new CommandParameter(StringTable.LookupString1007(), StringTable.HelpRestore());

        command.GetParameters().Add(StringTable.LoadString414());
        command.GetParameters().Add(StringTable.ParamDirectory());

        return command;
    }

    protected override string GetCommandName()
    {
        return StringTable.RestoreCmdName();
    }

    protected override bool CheckMasterPassword()
    {
        // The proxy is applied before the account lookup, so that any network work in the lookup
        // goes through it.
        EngineSettings.Instance.Proxer.ApplyProxy();

        // The third argument tells the lookup whether a connection was already set before this
        // call.
        Connection(FindAccount(ConnectionParameter, IsArchivePlan(), ((CommandBase)this).Connection() != null));

        // Without a resolved account the command ends as failed and the base password check is
        // never reached.
        if (((CommandBase)this).Connection() == null)
        {
            Finish(false);
            return false;
        }

        return base.CheckMasterPassword();
    }
                                
    protected override void RunCommand()
    {
        Statistics.CommandExecuted(StatisticsFeature.RestoreCommand);
        RestoreOutput.Account.Name = ((CommandBase)this).Connection().DisplayName;
        RestoreOutput.Account.ID = ((CommandBase)this).Connection().ID;

        // The redirected connection must be set before the RestoreSession below is built, because
        // the session is created from whatever Connection() returns at that point.
        if (NeedsBackupPathRedirect())
        {
            var backupAccount = ((CommandBase)this).Connection().Clone();

            backupAccount.BackupPath = BackupPathParameter.GetValue();
            Connection(backupAccount);
        }

        var connector = new RestoreSession(((CommandBase)this).Connection());

        try
        {
            // An exception from the bucket check ends the command, but a bucket that is simply not
            // valid does not; in that case restore continues without the success line.
            if (((IBackupSource)connector).GetBucket().IsValid())
            {
                RestoreOutput.Account.Connection = StringTable.ConnectionToCloudStatus();
                WriteLine2(StringTable.ConnectionSuccessful());
            }
                
        }
        catch (Exception ex)
        {
            ConsoleWriter.WriteError(StringTable.Text237(), new[] { ex.Message });
            Finish(false);
            return;
        }


        var filesToRestore = new List<FileItem>();
        var foldersToRestore = new List<FolderItem>();

        // Each requested path is tried first as a file and then as a folder, so a path that
        // matches both is restored only as a file. A path that matches neither goes to
        // NotFoundList and produces a warning.
        if (FileSelectionParameter.IsPresent())
        {
            foreach (string folderName in FileSelectionParameter.GetList())
            {
                FileItem file = connector.GetFile(folderName);

                if (file != null)
                {
                    filesToRestore.Add(file);
                    RestoreOutput.RestoreList.Files.Add(folderName);
                    WriteLineFormat(StringTable.FileSelectedForRestoring(), new object[] { folderName });
                }
                else
                {
                    FolderItem folderFile = connector.GetFolderFile(folderName);

                    if (folderFile != null)
                    {
                        foldersToRestore.Add(folderFile);
                        RestoreOutput.RestoreList.Folders.Add(folderName);
                        WriteLineFormat(StringTable.FolderSelectedForRestoring(), new object[] { folderName });
                    }
                    else
                    {
                        RestoreOutput.NotFoundList.Items.Add(folderName);
                        ConsoleWriter.WriteWarning(StringTable.NotFoundInCloud(), new[] { folderName });
                    }
                                        
                }                    
            }
        }


        // The emptiness test reads the RestoreOutput lists, which are filled in step with
        // filesToRestore and foldersToRestore. For example, two paths that are both missing give
        // an error carrying the count 2.
        if (RestoreOutput.RestoreList.Files.Count == 0 && RestoreOutput.RestoreList.Folders.Count == 0)
        {
            ConsoleWriter.WriteError(StringTable.NoItemForRestore(), new[] { RestoreOutput.NotFoundList.Items.Count.ToString() });
            Finish(false);
            return;

        }

        var copy = new RestoreJob();

        copy.SetFoldersToRestore(foldersToRestore);
        copy.SetFilesToRestore(filesToRestore);
        copy.SetCloudConnector(((IBackupSource)connector).GetBucket());

        // The using block disposes the job on every path out of it, including the early returns
        // for a bad destination or an unparsable restore time.
        using (copy)
        {
            copy.AddFileErrorHandler(FailedFile);

            // Multithreading is on by default and is switched off by the skip-existing or
            // only-new-files options.
            copy.IsUseMultithread(true);

            if (SkipExistingParameter.IsPresent())
            {
                copy.IsUseMultithread(false);
                WriteLineFormat(StringTable.LoadString593(), new object[] { !copy.IsOverwriteEnabled() });
                RestoreOutput.Properties.SkipExistingFiles = true;
            }

            // When both options are given, this block runs second, so the output ends with
            // SkipExistingFiles false and RestoreOnlyNewFiles true.
            if (OnlyNewFilesParameter.IsPresent())
            {
                copy.IsUseMultithread(false);
                copy.SkipIfSourceOlder(true);

                WriteLine2(StringTable.LookupString1001());
                RestoreOutput.Properties.SkipExistingFiles = false;
                RestoreOutput.Properties.RestoreOnlyNewFiles = true;
            }

            // The encryption-password value is passed as the decryption key, and only a
            // placeholder text is stored in the output.
            if (ConnectionNameParameter.IsPresent())
            {
                copy.SetEncryptionKey(ConnectionNameParameter.GetValue());
                WriteLine2(StringTable.LookupString1096());
                RestoreOutput.Properties.DecryptionPassword = StringTable.NotDisplays();
            }
              
            if (NtfsPermissionsParameter.IsPresent())
            {
                copy.SkipFilePermission(NtfsPermissionsParameter.IsIgnore());
                RestoreOutput.Properties.RestoreNTFSPermission = copy.IsRestoreNtfsPermission();
            }


            //Destination
            copy.SetOriginalLocation(true);
            // Original location is the default; only a destination that is neither of the two
            // recognised values changes it.
            RestoreOutput.Properties.RestoreToOriginalLocation = true;

            if (DestinationParameter2.IsPresent())
            {
                if (DestinationParameter2.IsValueOneOf(new[] { StringTable.LoadString583(), StringTable.LoadString584() }))
                {
                    WriteLine2(StringTable.LoadString590());
                }
                else
                {
                    // A missing destination folder is created first; if creation throws, the
                    // command fails before any restore starts.
                    if (!Directory.Exists(DestinationParameter2.GetValue()))
                    {
                        try
                        {
                            Directory.CreateDirectory(DestinationParameter2.GetValue());
                        }
                        catch (Exception ex)
                        {
                            ConsoleWriter.WriteError(StringTable.LoadString591(), new[] { DestinationParameter2.GetValue(), ex.Message });
                            Finish(false);
                            return;
                        }
                    }

                    copy.SetOriginalLocation(false);

                    copy.SetRestoreToFolder(DestinationParameter2.GetValue());
                    RestoreOutput.Properties.RestoreToOriginalLocation = false;
                    // The stored destination is read back from the job after it is set, rather
                    // than taken from the raw parameter.
                    RestoreOutput.Properties.Destination = copy.GetRestoreFolder();
                    WriteLineFormat(StringTable.LoadString592(), new object[] { DestinationParameter2.GetValue() });
                }
            }

            //Point in time restore
            copy.SetRestorePointInTime(DateTime.MaxValue);
            // DateTime.MaxValue stands for restoring the latest version; it stays the value unless
            // a parsable time is given.
            RestoreOutput.Properties.RestoreToPointInTime = DateTime.MaxValue;

            if (restoreTypeField.IsPresent())
            {
                if (restoreTypeField.IsValueOneOf(new[] { StringTable.LookupString1091(), StringTable.LoadString584() }))
                {
                    //restoring latest version 
                    copy.SetRestorePointInTime(DateTime.MaxValue);
                    RestoreOutput.Properties.RestoreToPointInTime = DateTime.MaxValue;
                }
                else
                {
                    DateTime pitrTime;

                    // DateTime.TryParse reads the value using the current culture; text it cannot
                    // parse ends the command before Init and Copy.
                    if (DateTime.TryParse(restoreTypeField.GetValue(), out pitrTime))
                    {
                        copy.SetRestorePointInTime(pitrTime);
                        RestoreOutput.Properties.RestoreToPointInTime = pitrTime;

                    }
                    else
                    {
                        ConsoleWriter.WriteError(StringTable.ErrorUnrecognized() + DestinationParameter2.GetError(), new string[0]);
                        Finish(false);
                        return;
                    }
                }
            }

            // Init is called only after every setter above, so that it sees the final options.
            copy.Init();

            WriteLine2(StringTable.StartingRestore());

            var status = (CopyStatus)copy.Copy();

            WriteLineFormat(StringTable.BytesTransferred(), new object[] { SizeFormatter.GetSize(status.DataSize) });
            WriteLineFormat(StringTable.AverageSpeed(), new object[] { SizeFormatter.GetSize(status.Speed) });
            // The restored-file count comes from the status field named UploadedFileCount.
            WriteLineFormat(StringTable.FilesRestoredCount(), new object[] { status.UploadedFileCount });

            RestoreOutput.DownloadResult.DataSize = status.DataSize;
            RestoreOutput.DownloadResult.Speed = status.Speed;
            RestoreOutput.DownloadResult.RestoredFileCount = status.UploadedFileCount;

            // The skipped count is added to the output only when it is above zero; otherwise the
            // output field keeps its default.
            if (status.ExistingFilesSkipCount > 0)
            {
                WriteLineFormat(StringTable.ExistingFilesSkippedCount(), new object[] { status.ExistingFilesSkipCount });
                RestoreOutput.DownloadResult.ExistingFilesSkipCount = status.ExistingFilesSkipCount;
            }


            WriteLineFormat(StringTable.FilesFailedToRestoreCount(), new object[] { status.FailedFileCount });
            RestoreOutput.DownloadResult.FailedFileCount = status.FailedFileCount;

            IEnumerable<CodeError> errors = copy.GetStatus().GetErrorCodes();


            // An error code is set only when nothing was restored or skipped. For example, 0
            // restored, 0 skipped and 3 errors reports the first error, but 1 restored with 3
            // errors reports none.
            if (errors.Any() && status.UploadedFileCount == 0 && status.ExistingFilesSkipCount == 0)
            {
                ErrorCode(errors.First());
            }

        }

        // Sending happens after the using block, so the output includes every failure that
        // FailedFile recorded during Copy.
        GetDefaultAccount();
    }

    /// <summary>
    /// Registers the parameters and then calls base.PrepareRun last; the encryption password is
    /// made required before it is added to the list.
    /// </summary>
    protected override void PrepareRun()
    {
        var parameterBuilder = new ParameterRegistry();

        ConnectionParameter = parameterBuilder.GetParameterInfo(ParameterRegistry.ParameterType.Account);
        
        ((CommandBase)this).ParameterList().AddParameter(ConnectionParameter);

        ((RestorePageBase)this).Connection();

        deletePlanField.SetEnabled(false);

        Connection();

        VersionParameter.SetEnabled(false);

        // ConnectionNameParameter holds the encryption-password parameter, which RunCommand later
        // reads as the decryption key.
        ConnectionNameParameter = parameterBuilder.GetParameterInfo(ParameterRegistry.ParameterType.EncryptionPassword);

        ConnectionNameParameter.SetRequired(true);
        ((CommandBase)this).ParameterList().AddParameter(ConnectionNameParameter);

        ((CommandBase)this).InitializeCommonParameters();
        
        base.PrepareRun();
    }

    /// <summary>
    /// Adds help descriptions for the account and directory options; in the IsMbs product, one
    /// property name in each text is swapped for another string.
    /// </summary>
    protected override void OnPreRun()
    {
        string accountListKeyDescription = StringTable.ParamAccountListDescription();

        if (ProductSettings.GetInstance().IsMbs)
        {
            accountListKeyDescription = accountListKeyDescription.Replace(StringTable.ParamAccountListPropertyName(), StringTable.Text73());
        }

        //Accounts
        ((CommandBase)this).ParameterList().GetDescriptions().Add(new AuthOption(
            accountListKeyDescription, StringTable.ParamAccountListNote()));

        accountListKeyDescription = StringTable.ParamDirectoryDescription();
        if (ProductSettings.GetInstance().IsMbs)
        {
            accountListKeyDescription = accountListKeyDescription.Replace(StringTable.ParamAccountListPropertyName(), StringTable.Text73());
        }

        //Directory
        ((CommandBase)this).ParameterList().GetDescriptions().Add(new AuthOption(accountListKeyDescription, 
                  StringTable.ParamDirectoryDescription2()));

    }

    /// <summary>
    /// Error handler for each file: writes the error to the console and records the path and
    /// exception message in NotRestored.
    /// </summary>
    private void FailedFile(object sender, FileErrorEventArgs args)
    {
        ConsoleWriter.WriteError(StringTable.ErrorRestoringFile(), new[] { args.GetFile().GetFullPath(), args.GetException().Message });
        RestoreOutput.DownloadResult.NotRestored.Add(
            new NotRestoredElement(args.GetFile().GetFullPath(), args.GetException().Message)
            );
    }

    /// <summary>
    /// Print output to stdout 
    /// </summary>
    public void GetDefaultAccount()
    {
        this.SendOutput<RestoreInfo>(RestoreOutput);
    }
}
