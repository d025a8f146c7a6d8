/*
 * Exports block-level disk image versions from every configured account into a local folder tree.
 * RunCommand walks each account and each of its backup paths and opens a RestoreSession. It
 * collects the distinct disk image files and, for each file that has at least one non-full
 * block-level version, writes every non-broken block-level version through ExportVersion.
 * ExportVersion reads a version's data from the session's storage, or from the cloud when storage
 * has none, and copies it into a per-version folder. When a key is rejected, the user is asked for
 * a decryption password through GetDefaultAccount, and an empty answer makes later encrypted
 * versions be skipped.
 */
using App.Strings;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.DiskImage;
using TorbeRo.Backup.Engine.BackupVersion;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.VersionInfo;
using TorbeRo.Base;
using TorbeRo.Base.Encryption;
using TorbeRo.Base.Panel;
using TorbeRo.Base.Structures;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

internal class ExportDiskImageVersionsCommand : PlanCommand
{
  /// <summary>
  /// Root folder of the export. It is required, because CheckMasterPassword fails the run when it
  /// is not set.
  /// </summary>
  private CommandParameter destinationParameter;

  public override CommandParameter GetParameter()
  {
    CommandParameter parameter = new CommandParameter(ResourceStrings.StringTable.LookupString1103(), ResourceStrings.StringTable.LookupString1104());
    parameter.SetVisible(false);
    return parameter;
  }

  /// <summary>
  /// Replaces each character that PathHelper reports as invalid in file names with '_', so account
  /// names and prefixes can serve as folder names; for example "a|b" becomes "a_b" if '|' is in
  /// that set.
  /// </summary>
  public string Write2(string value)
  {
    foreach (char ch in PathHelper.GetInvalidFileNameChars())
    {
      if (((IEnumerable<char>) value).Contains<char>(ch))
        value = value.Replace(ch, '_');
    }
    return value;
  }

  protected override string GetCommandName()
  {
    return ResourceStrings.StringTable.LookupString1105();
  }

  protected override bool CheckMasterPassword()
  {
    // The base password check runs only after the destination is known to be set.
    if (this.destinationParameter.IsSet())
      return base.CheckMasterPassword();
    ConsoleWriter.WriteError(ResourceStrings.StringTable.LookupString1106(), new string[0]);
    return false;
  }

  protected override void RunCommand()
  {
    // Set once the user answers the password prompt with an empty string. From then on encrypted
    // versions are skipped and key failures are not retried.
    bool flag = false;
    string password = ResourceStrings.StringTable.Text200();
    // The shared decryption password starts from this value and is replaced each time the user
    // enters a new one, so later versions reuse the last password entered.
    AppConfigProvider.GetInstance().GetSettings().AdvancedOptions.DecryptionPassword = password;
    int num = 0;
    foreach (BaseConnection baseConnection in EngineSettings.Instance.Accounts)
    {
      // Accounts are numbered from 0 in the output.
      this.WriteLineFormat(ResourceStrings.StringTable.LookupString1107(), (object) num++, (object) baseConnection.DisplayName);
      foreach (string path in baseConnection.GetAllBackupPaths())
      {
        this.WriteLineFormat(ResourceStrings.StringTable.LookupString1108(), (object) path);
        // The connection's backup path is switched to each path in turn before the session and the
        // backup factory are built from it, and it stays at the last path afterwards.
        baseConnection.BackupPath = path;
        RestoreSession session = new RestoreSession(baseConnection);
        // Files are gathered from all backups and deduplicated with Distinct, so a file that
        // appears in several backups is exported once.
        foreach (DiskImageFile diskImageFile in DiskImageBackupFactory.Create(baseConnection, true, false, false).GetBackups().Select<DiskImageBackup, DiskImageBackupData>(backup => backup.Data()).SelectMany<DiskImageBackupData, DiskImageFile>(data => data.Files).Distinct<DiskImageFile>().ToList<DiskImageFile>())
        {
          List<BackupVersion> list = session.GetHistoryInfo(diskImageFile.HistoryPath).GetVersions().Where<BackupVersion>(candidate => candidate.IsBlockLevel2 && !candidate.IsBroken).ToList<BackupVersion>();
          // A file is skipped only when all its kept versions are full. If at least one is not
          // full, every kept version is exported, full ones included.
          if (list.Count<BackupVersion>(candidate => !candidate.IsBlockLevelFullVersion.GetValueOrDefault(false)) != 0)
          {
            this.WriteLineFormat(ResourceStrings.StringTable.LookupString1109(), (object) diskImageFile.HistoryPath);
            // The target folder is destination, then the cleaned account name, then the cleaned
            // backup prefix, then the file's history path.
            string historyFolder = PathHelper.Combine(this.destinationParameter.GetValue(), this.Write2(baseConnection.DisplayName), this.Write2(baseConnection.BackupPrefix), diskImageFile.HistoryPath);
            PathValidator2.CreateDirectory(historyFolder, false);
            foreach (BackupVersion version in list)
            {
              // Encrypted versions are skipped only after an empty password has been entered;
              // unencrypted versions are always attempted.
              if (!flag || !version.IsEncrypted.GetValueOrDefault())
              {
                bool retry = false;
                do
                {
                  try
                  {
                    this.ExportVersion(version, session, baseConnection, historyFolder);
                    // A successful export ends the retry loop for this version.
                    break;
                  }
                  catch (InvalidKeyException)
                  {
                    if (!flag)
                    {
                      this.WriteLine2(ResourceStrings.StringTable.Text200());
                      this.WriteLine2(((HistoryInfo) version).HistoryPath);
                      this.WriteLine2(ResourceStrings.StringTable.LookupString1110());
                      password = this.GetDefaultAccount();
                      AppConfigProvider.GetInstance().GetSettings().AdvancedOptions.DecryptionPassword = password;
                      // The export is retried only when the entered password differs from the
                      // initial value, and flag records whether the answer was empty. If flag was
                      // already set, the key failure ends the loop without a prompt.
                      retry = password != ResourceStrings.StringTable.Text200();
                      flag = string.IsNullOrEmpty(password);
                    }
                    else
                      retry = false;
                  }
                  catch (Exception ex)
                  {
                    // Other failures are logged and reported, and the loop ends for this version.
                    AppLog.LogError((object) ResourceStrings.StringTable.LookupString1111(), ex);
                    ConsoleWriter.WriteError(string.Format(ResourceStrings.StringTable.LookupString1112(), (object) ex.GetType(), (object) ex.Message), new string[0]);
                    retry = false;
                  }
                }
                while (retry);
              }
            }
          }
        }
      }
    }
  }

  protected override void PrepareRun()
  {
    this.destinationParameter = new CommandParameter(ResourceStrings.StringTable.Text305(), ResourceStrings.StringTable.LookupString1113());
    this.destinationParameter.Aliases().Add(ResourceStrings.StringTable.LookupString1114());
    this.ParameterList().Register(this.destinationParameter);
    base.PrepareRun();
  }

  /// <summary>
  /// Reads a line from the console without echoing keys. Enter ends the input. Backspace removes
  /// the last character and writes feedback only when there is a character to remove. Any other key
  /// appends its character and writes a mask string. For example, typing a, b, Backspace, c and
  /// Enter returns "ac".
  /// </summary>
  public string GetDefaultAccount()
  {
    StringBuilder stringBuilder = new StringBuilder();
    while (true)
    {
      ConsoleKeyInfo consoleKeyInfo = Console.ReadKey(true);
      if (consoleKeyInfo.Key != ConsoleKey.Enter)
      {
        if (consoleKeyInfo.Key == ConsoleKey.Backspace)
        {
          if (stringBuilder.Length > 0)
          {
            stringBuilder = stringBuilder.Remove(stringBuilder.Length - 1, 1);
            this.WriteRaw(ResourceStrings.StringTable.LookupString1115());
          }
        }
        else
        {
          stringBuilder.Append(consoleKeyInfo.KeyChar);
          this.WriteRaw(ResourceStrings.StringTable.LoadString505());
        }
      }
      else
        break;
    }
    return stringBuilder.ToString();
  }

  private void ExportVersion(BackupVersion version, RestoreSession session, BaseConnection connection, string folder)
  {
    this.WriteLineFormat(ResourceStrings.StringTable.LookupString1116(), (object) version.ModifyDateUTC);
    DiskImageVersion diskVersion = (DiskImageVersion) version;
    // Looks up the version's block in the session's storage by its record id. A null result sends
    // the read to the cloud stream instead.
    Stream stream = ((IBackupSource) session).GetStorage().OpenBlock(diskVersion.GetRecord().DBId);
    if (stream == null)
    {
      this.WriteLine2(ResourceStrings.StringTable.LookupString1117());
      stream = CloudBlockSource.OpenStream((IBackupVersion) diskVersion, connection, (IBackupRoot) null, true, (DiskRestoreLimit) null);
    }
    // Each version gets its own subfolder, named from its formatted modification date.
    string versionFolder = PathHelper.Combine(folder, SizeFormatter.FormatDate(diskVersion.ModifyDateUTC));
    PathValidator2.CreateDirectory(versionFolder, false);
    // Writes a marker file whose name includes the version's block-level revision.
    File.WriteAllText(PathHelper.Combine(versionFolder, string.Format(ResourceStrings.StringTable.LookupString1118(), (object) diskVersion.BlockLevelRevision)), ResourceStrings.StringTable.LookupString1119());
    // Full and non-full versions are written under different file names.
    string path = PathHelper.Combine(versionFolder, diskVersion.IsBlockLevelFullVersion.GetValueOrDefault(false) ? ResourceStrings.StringTable.LookupString1121() : ResourceStrings.StringTable.LookupString1120());
    this.WriteLineFormat(ResourceStrings.StringTable.LookupString1122(), (object) path);
    // FileMode.Create makes a new output file, replacing any file already at that path.
    using (OutputFileStream output = new OutputFileStream(path, FileMode.Create))
      stream.CopyTo((Stream) output);
  }
}
