/*
 * Checks a settings file named on the command line, then finds each configured account whose
 * backup path differs from this machine's name and reports those accounts by display name.
 * PrepareRun registers the settings-file and reassign parameters. CheckMasterPassword rejects the
 * run unless the file parameter is set, not blank, accepted by Path.GetPathRoot and names an
 * existing file, and only then does RunCommand run. With the reassign switch, each such account's
 * backup path is set to the machine name and the settings are saved before the list is written.
 */
using App.Strings;
using TorbeRo.Backup;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.VersionInfo;
using TorbeRo.Base;
using TorbeRo.Base.CommandLine;
using TorbeRo.Base.Diagnostics;
using TorbeRo.Base.Panel;
using System;
using System.Collections.Generic;
using System.IO;

public class BackupPathReassigner : CommandBase
{
  /// <summary>
  /// Path of the settings file: CheckMasterPassword checks it and RunCommand passes it to
  /// BackupValidator.Validate.
  /// </summary>
  private CommandParameter settingsFileParameter;
  /// <summary>
  /// Only its presence matters: IsSet decides whether mismatching accounts are rewritten or only
  /// listed.
  /// </summary>
  private CommandParameter reassignParameter;

  public override CommandParameter GetParameter()
  {
    return new CommandParameter(ResourceStrings.StringTable.LookupString1163(), ResourceStrings.StringTable.LookupString1164() + Environment.NewLine);
  }

  protected override string GetCommandName()
  {
    return ResourceStrings.StringTable.LookupString1165() + Environment.NewLine + Environment.NewLine + ResourceStrings.StringTable.LookupString1166() + Environment.NewLine + Environment.NewLine + ResourceStrings.StringTable.LookupString1167() + Environment.NewLine;
  }

  protected override void PrepareRun()
  {
    this.settingsFileParameter = new CommandParameter(ResourceStrings.StringTable.LoadString408(), ResourceStrings.StringTable.LookupString1168());
    this.ParameterList().Register(this.settingsFileParameter);
    this.reassignParameter = new CommandParameter(ResourceStrings.StringTable.LoadString605(), ResourceStrings.StringTable.LookupString1169());
    this.ParameterList().Register(this.reassignParameter);
    base.PrepareRun();
  }

  protected override bool CheckMasterPassword()
  {
    // The base check runs first. The file checks below run only once it passes, and each failed
    // check writes its own error and stops at that point.
    if (!base.CheckMasterPassword())
      return false;
    if (!this.settingsFileParameter.IsSet())
    {
      ConsoleWriter.WriteError(ResourceStrings.StringTable.LookupString1170(), new string[0]);
      return false;
    }
    if (string.IsNullOrWhiteSpace(this.settingsFileParameter.GetValue()))
    {
      ConsoleWriter.WriteError(ResourceStrings.StringTable.LookupString1171(), new string[0]);
      return false;
    }
    try
    {
      // The returned root is discarded, so the call serves only as a syntax check; any exception
      // it throws is reported as an invalid path.
      Path.GetPathRoot(this.settingsFileParameter.GetValue());
    }
    catch
    {
      ConsoleWriter.WriteError(ResourceStrings.StringTable.LookupString1172(), new string[0]);
      return false;
    }
    if (!File.Exists(this.settingsFileParameter.GetValue()))
    {
      ConsoleWriter.WriteError(ResourceStrings.StringTable.LookupString1173(), new string[1]{ this.settingsFileParameter.GetValue() });
      return false;
    }
    return true;
  }

  protected override void RunCommand()
  {
    try
    {
      BackupValidator.Validate(this.settingsFileParameter.GetValue(), false, false);
      List<string> list = new List<string>();
      foreach (BaseConnection baseConnection in EngineSettings.Instance.Accounts)
      {
        // The comparison is ordinal and case-insensitive, so a backup path of "host01" on a
        // machine named "HOST01" counts as a match and that account is left out of the list.
        if (string.Compare(baseConnection.BackupPath, Environment.MachineName, StringComparison.OrdinalIgnoreCase) != 0)
        {
          list.Add(baseConnection.DisplayName);
          if (this.reassignParameter.IsSet())
            baseConnection.BackupPath = Environment.MachineName;
        }
      }
      // Without the reassign switch the accounts are collected, but their backup paths keep their
      // old values and a different message lists them.
      if (this.reassignParameter.IsSet())
      {
        if (list.Count > 0)
        {
          EngineSettings.Save();
          this.WriteLineFormat(ResourceStrings.StringTable.LookupString1174(), (object) Environment.MachineName, (object) string.Join(ResourceStrings.StringTable.Text307(), (IEnumerable<string>) list));
        }
      }
      else if (list.Count > 0)
      {
        EngineSettings.Save();
        this.WriteLineFormat(ResourceStrings.StringTable.LookupString1175(), (object) string.Join(ResourceStrings.StringTable.Text307(), (IEnumerable<string>) list));
      }
      this.WriteLine2(ResourceStrings.StringTable.LookupString1176());
    }
    catch (Exception ex)
    {
      // Any exception, including one from validation, is reported with its message and the command
      // finishes as failed.
      ConsoleWriter.WriteError(ResourceStrings.StringTable.LookupString1177(), new string[1]{ ex.Message });
      this.Finish(false);
    }
  }
}
