/*
 * Deletes the settings database file, the log folder, the common and default settings folders, and
 * the settings path of every working service, but only when the all parameter is given. The paths
 * are gathered first, each lookup in its own try. A failed lookup leaves its path empty; that path
 * is skipped while the others are still deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorbeRo.Backup.Engine;
using StringTable = App.Strings.ResourceStrings.StringTable;

public class ResetSettingsCommand : CommandBase
{
  public override CommandParameter GetParameter()
  {
    CommandParameter res = new CommandParameter(StringTable.Text19(), StringTable.ResetSettingsDescription());
    res.IsInteractiveMode = false;
    return res;
  }

  protected override bool AllowsMasterPassword()
  {
    return false;
  }

  public override void Run(string[] args)
  {
    ParameterList().Description = StringTable.ResetSettingsTitle();
    // The parameter is registered before ApplyArguments so the parser recognizes it. Without it,
    // Run returns before touching any file.
    CommandParameter all = new CommandParameter(StringTable.ResetAllKeyword(), StringTable.ResetAllDescription());
    ParameterList().Add(all);

    if (!ApplyArguments(args))
    {
      Finish(false);
      return;
    }

    if (HandleEmptyArgs(args)) return;

    if (!all.IsPresent) return;

    List<string> allUsersSvcNames = null;
    string commonSettingsFolder = "";
    string defaultSettingsFolder = "";
    string logFolder = "";
    string settingsPath = "";
    try
    {
      // A directory separator is appended to the common folder path. The settings watcher is
      // disabled before anything is deleted.
      commonSettingsFolder = EngineSettings.CommonSettingsFolder + Path.DirectorySeparatorChar;
      defaultSettingsFolder = EngineSettings.DefaultSettingsFolder;
      logFolder = EngineSettings.Instance.LogFolder;
      settingsPath = EngineSettings.CurrentDatabaseFilePath;
      EngineSettings.DisableSettingsWatcher();
    }
    catch (Exception err)
    {
      WriteLineFormat(StringTable.SettingsPathsFailedFormat(), err);
    }

    try
    {
      allUsersSvcNames = new WorkingServicesHandler().All().Select(svc => svc.SettingsPath).ToList();
    }
    catch (Exception err)
    {
      WriteLineFormat(StringTable.ServiceSettingsFailedFormat(), err);
    }

    try
    {
      AppLog.LogNotice(StringTable.DeletingSettingsNotice());
      
      if (!String.IsNullOrEmpty(settingsPath))
      {
        DeleteFileSystemObject(settingsPath);
      }
      if (!String.IsNullOrEmpty(logFolder))
      {
        DeleteFileSystemObject(logFolder);
      }
      if (!String.IsNullOrEmpty(commonSettingsFolder))
      {
        DeleteFileSystemObject(commonSettingsFolder);
      }
      if (!String.IsNullOrEmpty(defaultSettingsFolder))
      {
        DeleteFileSystemObject(defaultSettingsFolder);
      }

      if (allUsersSvcNames != null)
      {
        foreach (string _settingsPath in allUsersSvcNames)
        {
          DeleteFileSystemObject(_settingsPath);
        }
      }
    }
    catch (Exception err)
    {
      WriteLineFormat(StringTable.DeleteSettingsFailedFormat(), err);
    }
  }

  /// <summary>
  /// Deletes a file, or a directory with all its contents; a path that is neither is ignored.
  /// Errors are reported per path, so the remaining paths are still attempted.
  /// </summary>
  private void DeleteFileSystemObject(string path)
  {
    try
    {
      if (File.Exists(path))
      {
        File.Delete(path);
      }
      else if (Directory.Exists(path))
      {
        Directory.Delete(path, true);
      }
    }
    catch (Exception err)
    {
      WriteLineFormat(StringTable.DeleteObjectFailedFormat(), path, err);
    }
  }
}
