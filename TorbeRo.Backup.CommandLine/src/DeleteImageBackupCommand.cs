/*
 * Deletes one disk-image backup, chosen by its date, from the storage of a configured account and
 * reports which files were deleted. PrepareRun registers the account, backup path, share login,
 * share password and date parameters. CheckMasterPassword validates access and the account, may
 * redirect the connection to a given backup path, builds the RestoreSession in StorageSession and
 * parses the date into _backupDate. RunCommand depends on both: it connects the network share when
 * needed, finds the backup, removes its files through IbbRemoving and sends the collected Output.
 * OnFileRemoved fills Output.DeletedFiles and removedCounter as each removal completes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using TorbeRo.Client.Options;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.DiskImage;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Backup.CommandLine.Output;
using Properties = TorbeRo.Backup.CommandLine.Properties;
using StringTable = App.Strings.ResourceStrings.StringTable;

public class DeleteImageBackupCommand : CommandBase
{
  /// <summary>
  /// Result object sent by GetDefaultAccount. CheckMasterPassword fills the account fields, and
  /// RunCommand and OnFileRemoved fill the backup text and the deleted-file list.
  /// </summary>
  public DeleteIbbInfo Output = new DeleteIbbInfo();

  public override CommandParameter GetParameter()
  {
    return new CommandParameter(StringTable.DeleteImageBackupKeyword(),
      StringTable.DeleteImageBackupDescription() + Environment.NewLine);
  }

  protected override string GetCommandName()
  {
    return StringTable.DeleteImageBackupHelp();
  }

  protected override void RunCommand()
  {
    if (ProductSettings.Instance.IsMbs)
    {
      MBSWebHelper.UpdateAccount(null, true, null, true);
    }

    // A share connection is made when a backup path was given, or when the connection or the
    // session's config is restore-only. The flag set below makes Continue disconnect all shares at
    // the end.
    if (BackupPathParameter.IsPresent || Connection.IsRestoreOnly || ((IBackupSource)StorageSession).Config.IsRestoreOnly)
    {
      string share = ConnectionMapper.GetShare(((IBackupSource)StorageSession).Config);
      isNetworkShareConnecting = true;
      // SourceParameter carries the share login and TargetParameter the share password (see
      // PrepareRun). A login given without a password stores StringTable.Text200() as the
      // password. The record is added to EngineSettings.Instance.NetworkShares before
      // FindShareAndConnect is called with the same share string.
      if (SourceParameter.IsPresent)
      {
        string password = TargetParameter.IsPresent
          ? TargetParameter.Value
          : StringTable.Text200();

        NetworkCredentialsSettings shareInfo = new NetworkCredentialsSettings
        {
          Share = share,
          Login = SourceParameter.Value,
          Password = password
        };
        EngineSettings.Instance.NetworkShares.Add(shareInfo);
      }

      EngineSettings.Instance.FindShareAndConnect(ConnectionMapper.GetShare(((IBackupSource)StorageSession).Config));
    }

    // Uses the _backupDate parsed in CheckMasterPassword. A null result means no image backup
    // matched that date, and the else branch ends the command as failed.
    var diskImageBackup = FindAbbBackup(_backupDate);
    if (diskImageBackup != null)
    {

      if (ProductSettings.Instance.IsMbs)
      {
        MBSWebHelper.LoggingDeleteData(diskImageBackup.AbbName, null);
      }

      // Reset here because OnFileRemoved increments it once per deleted file, and the logged total
      // below is this count.
      removedCounter = 0;
      Output.Backup = _strBackupDate;

      AppLog.LogNotice(string.Format(StringTable.ImageBackupInfoFormat(), _backupDate,
        Connection.BackupPrefix, Connection.DisplayName));

      var objectsForDelete = new List<ErrorInfo>();
      // StartDelete yields the items to remove. They are collected into a list and handed to the
      // remover in one AddRange.
      objectsForDelete.AddRange(diskImageBackup.StartDelete(null));

      using (var op = new IbbRemoving((IBackupSource)StorageSession))
      {
        op.OperationComplete += OnFileRemoved;
        op.AddRange(objectsForDelete);
        while (op.Start()) Thread.Sleep(500);

        // An error from the remover ends the command as failed before the summary log and the
        // output are written.
        if (op.Error != null)
        {
          ConsoleWriter.WriteError(op.Error.Message);
          Finish(false);
          return;
        }
      }

      AppLog.LogNotice(string.Format(StringTable.RemovedImageBackupFilesFormat(), removedCounter, Connection.DisplayName));
      GetDefaultAccount();
    }
    else
    {
      ConsoleWriter.WriteError(Properties.Resources.strSpecifiedImageBasedBackupIsNotFound);
      Finish(false);
    }

    // Shares are disconnected only when this run took the share-connecting branch.
    Continue(isNetworkShareConnecting);
  }

  void Continue(bool sharesConnected)
  {
    if (sharesConnected)
    {
      EngineSettings.Instance.DisconnectAllShares();
    }
  }

  protected override void PrepareRun()
  {
    var parameterRegistry = new ParameterRegistry();
    ConnectionParameter = parameterRegistry.GetParameterInfo(ParameterRegistry.ParameterType.Account);
    ParameterList().Add(ConnectionParameter);

    BackupPathParameter = new CommandParameter(StringTable.Text340(), StringTable.LookupString1080());
    ParameterList().Add(BackupPathParameter);

    SourceParameter = new CommandParameter(StringTable.ShareLoginKeyword(), StringTable.ShareLoginDescription());
    SourceParameter.Aliases.Add(StringTable.LoadString574());
    ParameterList().Add(SourceParameter);

    TargetParameter = new CommandParameter(StringTable.SharePasswordKeyword(), StringTable.SharePasswordDescription());
    TargetParameter.Aliases.Add(StringTable.Text254());

    TargetParameter.IsSensitive = true;
    ParameterList().Add(TargetParameter);

    _bkpDate = new CommandParameter(StringTable.BackupDateKeyword(), StringTable.BackupDateDescription());
    ParameterList().Add(_bkpDate);

    InitializeCommonParameters();

    base.PrepareRun();
  }

  /// <summary>
  /// Runs the checks in order and stops at the first failure: MBS access, then the master password,
  /// then the connection. The connection is therefore valid before its ID and name are copied into
  /// Output and printed.
  /// </summary>
  protected override bool CheckMasterPassword()
  {
    if (!ValidateMbsAccess()) return false;

    if (!base.CheckMasterPassword()) return false;

    if (!ValidateConnection()) return false;


    Output.Account.Name = Connection.DisplayName;
    Output.Account.ID = Connection.ID;
    WriteLine2(string.Format(Properties.Resources.strAccountId, Connection.ID));
    WriteLine2(string.Format(Properties.Resources.strAccountName, Connection.DisplayName));

    // When redirected, Connection becomes a restore-only clone that points at the given backup
    // path. Its share is connected before the session is built from it.
    if (NeedsBackupPathRedirect())
    {
      BaseConnection backupDestinationFactory = Connection.Clone();
      backupDestinationFactory.IsRestoreOnly = true;
      backupDestinationFactory.BackupPath = BackupPathParameter.Value;
      Connection = backupDestinationFactory;

      EngineSettings.Instance.FindShareAndConnect(ConnectionMapper.GetShare(backupDestinationFactory));
    }

    // StorageSession is built from the final Connection, so any redirect has to happen before this
    // call.
    InitIbb(Connection);

    if (!_bkpDate.IsPresent)
    {
      ConsoleWriter.WriteError(Properties.Resources.strBackupDateIsNotSpecified);
      return false;
    }
    else
    {
      _strBackupDate = _bkpDate.Value;
    }

    // The date text is parsed with the current culture, and a value without a time zone is taken
    // as local time. The raw text stays in _strBackupDate for Output.Backup.
    if (
      !DateTime.TryParse(_strBackupDate, DateTimeFormatInfo.CurrentInfo, DateTimeStyles.AssumeLocal,
        out _backupDate))
    {
      ConsoleWriter.WriteError(Properties.Resources.strInvalidValueInParameter, _bkpDate.Name);
      return false;
    }

    return true;
  }

  /// <summary>
  /// Creates the RestoreSession from the given connection and sets its service switches. The
  /// PostgreSQL and file-backup switches follow ProductSettings.
  /// </summary>
  private void InitIbb(BaseConnection config)
  {
    StorageSession = new RestoreSession(config);
    StorageSession.DisableDownload(false);
    StorageSession.CreateWebConnectionAllServices(ProductSettings.Instance.IsExchange);
    StorageSession.DisableVss(false);
    StorageSession.DisableAas(false);
    StorageSession.DisableMSSql(false);
    StorageSession.DisableOracle(false);
    StorageSession.DisableExchange(false);
    StorageSession.EnablePostgreSql(ProductSettings.Instance.IsPostgreSQLBackup);
    StorageSession.CreateWebConnectionFileBackup(ProductSettings.Instance.IsFileBackup);
  }

  private DiskImageBackup FindAbbBackup(DateTime backupDate)
  {
    // Looks up image backups with the session's config and encryption settings, passing the
    // negation of IsEncrypted. GetAbb then picks the backup for backupDate.
    return DiskImageBackupFactory.FindBackupOnCloud(((IBackupSource)StorageSession).Config, ((IBackupSource)StorageSession).Encryption,
      !((IBackupSource)StorageSession).IsEncrypted, false).GetAbb(backupDate);
  }

  void OnFileRemoved(object sender, OperationCompleteArgs e)
  {
    // For a batch, each DeleteFileOperation inside it is printed, recorded and counted; any other
    // operation in the batch is reported as an error and not counted. A completion that is not a
    // batch counts as one deleted file.
    var fileBatch = e.Operation as FileBatchOperation;
    if (fileBatch != null)
    {
      foreach (var operation in fileBatch.GetOperations())
      {
        var cloudFile = operation as DeleteFileOperation;
        if (cloudFile != null)
        {
          WriteLineFormat(Properties.Resources.strFileSuccessfullyDeleted, cloudFile.FileName);
          Output.DeletedFiles.Add(cloudFile.FileName);
          removedCounter++;
        }
        else
        {
          ConsoleWriter.WriteError(Properties.Resources.strInvalidOperationWith, operation.FileName);
        }
      }
    }
    else
    {
      WriteLineFormat(Properties.Resources.strFileSuccessfullyDeleted, e.Operation.FileName);
      Output.DeletedFiles.Add(e.Operation.FileName);
      removedCounter++;
    }
  }

  public void GetDefaultAccount()
  {
    SendOutput<DeleteIbbInfo>(Output);
  }

  #region variables

  /// <summary>
  /// Set in RunCommand and passed to Continue to decide whether shares get disconnected.
  /// </summary>
  bool isNetworkShareConnecting;
  CommandParameter _bkpDate;
  string _strBackupDate;
  private DateTime _backupDate;
  int removedCounter = 0;
  #endregion
}
