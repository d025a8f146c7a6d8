/*
 * Runs a disk image recovery to a physical disk volume or to a virtual disk file by handing the
 * options to ExternalProcessRunner. PrepareRun registers the parameters, and CheckMasterPassword
 * validates them and normalizes a physical destination path. RunCommand requires administrator
 * rights. It gathers the settings folders, the entry assembly's folder, the drive size limit and
 * the parameter values into ExecutionOptions. Progress from the run is written to the console and
 * appended to Output, which also holds the recovery type and destination and is sent with
 * SendOutput once Run returns.
 */
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.Disk;
using TorbeRo.Backup.DiskImage;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Base;
using TorbeRo.Base.CommandLine;
using TorbeRo.Base.Panel;
using TorbeRo.Base.Structures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

internal class RecoveryCommand : CommandBase
{
  private CommandParameter destinationParameter;
  private CommandParameter virtualDiskParameter;
  private CommandParameter ignoreLockedParameter;
  private CommandParameter userNameParameter;
  private CommandParameter vssSnapshotParameter;
  /// <summary>
  /// Result object filled during RunCommand; ReportProgress adds one line to Steps for each
  /// progress call.
  /// </summary>
  public RecoveryInfo Output = new RecoveryInfo();
  private CommandParameter diskNumberParameter;
  private CommandParameter sourceParameter;
  private CommandParameter blockSizeParameter;
  private CommandParameter deviceIndexParameter;

  public override CommandParameter GetParameter()
  {
    return new CommandParameter(ResourceStrings.StringTable.LookupString1123(), ResourceStrings.StringTable.LookupString1124() + Environment.NewLine);
  }

  protected override string GetCommandName()
  {
    return ResourceStrings.StringTable.LookupString1125();
  }

  protected override void RunCommand()
  {
    // Without administrator rights nothing runs, and the command finishes as failed.
    if (!this.IsAdministrator())
    {
      ConsoleWriter.WriteError(ResourceStrings.StringTable.LookupString1126(), new string[0]);
      this.Finish(false);
    }
    else
    {
      string destination = this.destinationParameter.GetValue();
      // The recovery type is chosen by the virtual disk switch alone and is both printed and
      // stored in Output.
      string recoveryType = this.virtualDiskParameter.IsSet() ? ResourceStrings.StringTable.LookupString1128() : ResourceStrings.StringTable.LookupString1127();
      this.WriteLineFormat(ResourceStrings.StringTable.LookupString1129(), (object) recoveryType, (object) destination);
      this.Output.RecoveryType = recoveryType;
      this.Output.DestinationPath = destination;
      string defaultSettingsFolder = EngineSettings.DefaultSettingsFolder;
      string commonSettingsFolder = EngineSettings.CommonSettingsFolder;
      // Folder of the entry assembly, passed to the runner together with the two settings folders.
      string assemblyFile = PathHelper.GetDirectoryName(Assembly.GetEntryAssembly().Location);
      bool IgnoreLocked = this.ignoreLockedParameter.IsSet();
      // A fixed default user name is used when the parameter is not set.
      string SettingsUserName = this.userNameParameter.IsSet() ? this.userNameParameter.GetValue() : ResourceStrings.StringTable.Text200();
      string devIdexPath = this.deviceIndexParameter.GetValue();
      long driveSize = AccountFeatures.GetDriveSizeLimit();
      // An unset block size is passed as 0 and an unset disk number as -1. CheckMasterPassword has
      // already limited a set, valid block size to 0, 256 or 512.
      int num = this.blockSizeParameter.IsSet() ? this.blockSizeParameter.GetIntValue() : 0;
      bool vdssnapshot = this.vssSnapshotParameter.IsSet();
      // ReportProgress is handed to the runner so that each step reaches both the console and
      // Output.
      ExternalProcessRunner.ProgressCallback progress = new ExternalProcessRunner.ProgressCallback(this.ReportProgress);
      new ExternalProcessRunner().Run(new ExternalProcessRunner.ExecutionOptions(this.virtualDiskParameter.IsSet(), destination, this.diskNumberParameter.IsSet() ? this.diskNumberParameter.GetIntValue() : -1, defaultSettingsFolder, ProductSettings.GetInstance().IsMbs, commonSettingsFolder, this.sourceParameter.GetValue(), assemblyFile, IgnoreLocked, SettingsUserName, progress, devIdexPath, driveSize, (long) num, vdssnapshot));
      // Sends Output, including the collected steps, after Run returns.
      this.GetDefaultAccount();
    }
  }

  protected override void PrepareRun()
  {
    this.destinationParameter = new CommandParameter(ResourceStrings.StringTable.Text305(), ResourceStrings.StringTable.LookupString1130());
    this.destinationParameter.Aliases().Add(ResourceStrings.StringTable.LookupString1114());
    this.ParameterList().Register(this.destinationParameter);
    this.diskNumberParameter = new CommandParameter(ResourceStrings.StringTable.LookupString1131(), ResourceStrings.StringTable.LookupString1132());
    this.diskNumberParameter.Aliases().Add(ResourceStrings.StringTable.LookupString1133());
    this.ParameterList().Register(this.diskNumberParameter);
    this.virtualDiskParameter = new CommandParameter(ResourceStrings.StringTable.LookupString1134(), ResourceStrings.StringTable.LookupString1135(), true);
    this.ParameterList().Register(this.virtualDiskParameter);
    this.sourceParameter = new CommandParameter(ResourceStrings.StringTable.Text311(), ResourceStrings.StringTable.LookupString1136());
    this.sourceParameter.Aliases().Add(ResourceStrings.StringTable.Text254());
    this.sourceParameter.SetOptional(true);
    this.ParameterList().Register(this.sourceParameter);
    this.ignoreLockedParameter = new CommandParameter(ResourceStrings.StringTable.Text127(), ResourceStrings.StringTable.LookupString1137(), true);
    this.ignoreLockedParameter.Aliases().Add(ResourceStrings.StringTable.LookupString1138());
    this.ParameterList().Register(this.ignoreLockedParameter);
    this.blockSizeParameter = new CommandParameter(ResourceStrings.StringTable.LookupString1139(), ResourceStrings.StringTable.LookupString1140(), ResourceStrings.StringTable.LookupString1141());
    this.blockSizeParameter.Aliases().Add(ResourceStrings.StringTable.LookupString1142());
    this.ParameterList().Register(this.blockSizeParameter);
    this.userNameParameter = new CommandParameter(ResourceStrings.StringTable.LookupString1143(), ResourceStrings.StringTable.LookupString1144());
    this.userNameParameter.Aliases().Add(ResourceStrings.StringTable.LookupString1145());
    this.ParameterList().Register(this.userNameParameter);
    this.deviceIndexParameter = new CommandParameter(ResourceStrings.StringTable.LookupString1146(), ResourceStrings.StringTable.LookupString1147());
    this.ParameterList().Register(this.deviceIndexParameter);
    this.vssSnapshotParameter = new CommandParameter(ResourceStrings.StringTable.LookupString1148(), ResourceStrings.StringTable.LookupString1149());
    this.ParameterList().Register(this.vssSnapshotParameter);
    // Common parameters are set up after this command's own parameters and before base.PrepareRun.
    this.InitializeCommonParameters();
    base.PrepareRun();
  }

  protected override bool CheckMasterPassword()
  {
    if (!base.CheckMasterPassword())
      return false;
    // A set block size that parses is accepted only as 0, 256 or 512. For example, 1024 is
    // rejected, and the error shows the parameter's name, aliases, value and error text.
    if (this.blockSizeParameter.IsSet() && this.blockSizeParameter.IsValid(true) && this.blockSizeParameter.GetIntValue() != 0 && this.blockSizeParameter.GetIntValue() != 256 && this.blockSizeParameter.GetIntValue() != 512)
    {
      ConsoleWriter.WriteError(string.Format(ResourceStrings.StringTable.LookupString1150(), (object) this.blockSizeParameter.GetName(), (object) string.Join(ResourceStrings.StringTable.Text268(), (IEnumerable<string>) this.blockSizeParameter.Aliases()), (object) this.blockSizeParameter.GetValue(), (object) this.blockSizeParameter.GetError()), new string[0]);
      return false;
    }
    // The device index, when given, must name an existing file.
    if (this.deviceIndexParameter.IsSet() && !PathValidator.FileExists(this.deviceIndexParameter.GetValue()))
    {
      ConsoleWriter.WriteError(ResourceStrings.StringTable.LookupString1151(), new string[0]);
      return false;
    }
    // A given, valid disk number must refer to a disk whose state string equals the required
    // state. Otherwise the error shows its name, aliases and value.
    if (this.diskNumberParameter.IsSet() && this.diskNumberParameter.IsValid(true) && CodePageLookup.GetDisk((uint) this.diskNumberParameter.GetIntValue()).GetState() != ResourceStrings.StringTable.LookupString1152())
    {
      ConsoleWriter.WriteError(string.Format(ResourceStrings.StringTable.LookupString1153(), (object) this.diskNumberParameter.GetName(), (object) string.Join(ResourceStrings.StringTable.Text268(), (IEnumerable<string>) this.diskNumberParameter.Aliases()), (object) this.diskNumberParameter.GetValue()), new string[0]);
      return false;
    }
    // An unset destination passes these checks unchanged.
    if (this.destinationParameter.IsSet())
    {
      if (this.virtualDiskParameter.IsSet())
      {
        // For a virtual disk the destination must end in a file name. "D:\images\" fails here,
        // while "D:\images\disk.img" passes if "D:\images" exists.
        if (PathHelper.GetFileName(this.destinationParameter.GetValue()) == string.Empty)
        {
          ConsoleWriter.WriteError(string.Format(ResourceStrings.StringTable.LookupString1154(), (object) this.destinationParameter.GetValue()), new string[0]);
          return false;
        }
        string dosDevicePath = PathHelper.GetDirectoryName(this.destinationParameter.GetValue());
        if (!PathValidator2.DirectoryExists(dosDevicePath))
        {
          ConsoleWriter.WriteError(string.Format(ResourceStrings.StringTable.LookupString1155(), (object) dosDevicePath), new string[0]);
          return false;
        }
      }
      else
      {
        // For a physical target, trailing separators are replaced by exactly one; with a backslash
        // separator, "E:" and "E:\\" both become "E:\".
        string targetPath = this.destinationParameter.GetValue().TrimEnd(new char[2]
        {
          PathHelper.DirectorySeparator,
          PathHelper.AltDirectorySeparator
        }) + PathHelper.DirectorySeparator.ToString();
        // Finds the first catalog disk with a volume mounted at that path. No such disk, or a disk
        // that is not in the required state, fails the check.
        DiskImageHandle disk = DiskImageCatalog.GetDisks().FirstOrDefault<DiskImageHandle>(handle => handle.GetVolumes().Any<VolumeInfo>(volume => volume.MoutedTo(targetPath)));
        if (disk != null)
        {
          if (disk.GetState() != ResourceStrings.StringTable.LookupString1152())
          {
            ConsoleWriter.WriteError(string.Format(ResourceStrings.StringTable.LookupString1156(), (object) targetPath), new string[0]);
            return false;
          }
        }
        else
        {
          ConsoleWriter.WriteError(string.Format(ResourceStrings.StringTable.LookupString1157(), (object) targetPath), new string[0]);
          return false;
        }
        // The normalized path is written back so that RunCommand receives the same form.
        this.destinationParameter.SetValue(targetPath);
      }
    }
    return true;
  }

  /// <summary>
  /// Sends Output as a RecoveryInfo result; RunCommand calls it as its last step.
  /// </summary>
  public void GetDefaultAccount()
  {
    this.SendOutput<RecoveryInfo>((OutputObjectBase) this.Output);
  }

  private void ReportProgress(int current, int total, string text)
  {
    // Formats current, total and text into one message, for example step 3 of 10 with its text,
    // then prints it and stores it in Output.Steps.
    string message = string.Format(ResourceStrings.StringTable.LookupString1158(), (object) current, (object) total, (object) text);
    this.WriteLine2(message);
    this.Output.Steps.Add(message);
  }
}
