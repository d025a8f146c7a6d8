/*
 * Provides a base for commands with a single action, whose Run sets the command name and then
 * calls PrepareRun, ApplyArguments, HandleNoArguments and RunCommand in that order. The four
 * subclasses each mark their help entry as disabled and do one job: notify a service of uninstall,
 * reinstall a service, delete a folder, or clean a cache. FnvHash computes a 32-bit FNV-1a hash of
 * a string.
 */
using System;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.WebService.MBS;

/// <summary>
/// Base class for commands that run a single action
/// </summary>
public abstract class SimpleCommand : CommandBase
{
    #region CommandBase

    public override void Run(string[] commandLineArguments)
    {
        ParameterList().SetCommandName(GetCommandName());

        // PrepareRun runs before argument parsing, so that the parameters it registers exist when
        // the arguments are applied.
        PrepareRun();

        if (!ApplyArguments(commandLineArguments))
        {
            Finish(false);
            return;
        }

        // When this returns true, the command stops without RunCommand and without calling Finish
        // here.
        if (HandleNoArguments(commandLineArguments, false))
            return;

        RunCommand();
    }
    #endregion
}

    /// <summary>
/// Notifies the management service that the backup client has been uninstalled
/// </summary>
public class UninstallClientCommand : SimpleCommand
{
    #region CommandBase

    public override CommandParameter GetParameter()
    {
        CommandParameter command = new CommandParameter(StringTable.Text20(), StringTable.HelpRegister(), true);
        command.SetEnabled(false);
        return command;
    }
    #endregion

    #region Command methods

    protected override void RunCommand()
    {
        // A failed notification is logged and marks the command as failed; success leaves the
        // result to the caller.
        try
        {
            BackupNotification2Proxy.OnBackupClientUninstall(EngineSettings.Instance.GetBackupClientBaseInfo(), null);
        }
        catch (Exception ex)
        {
            AppLog.LogError(StringTable.FailedNotificationSend(), ex);
            Finish(false);
        }
    }
}
#endregion

/// <summary>
/// Reinstalls the remote management service
/// </summary>
public class RemoveServiceCommand : SimpleCommand
{
    #region CommandBase

    public override CommandParameter GetParameter()
    {
        CommandParameter command = new CommandParameter(StringTable.CmdNotifyManagement(), StringTable.HelpNotifyManagement(), true);

        command.SetEnabled(false);

        return command;
    }
    #endregion

    #region Command methods

    protected override void RunCommand()
    {
        // Both uninstalls run before the install; the first uses the default service and the
        // second the name in EngineSettings.RMServiceName.
        ServiceController2.UninstallService(false);

        ServiceController2.UninstallService(false, EngineSettings.RMServiceName);

        ServiceController2.InstallService(new[] { StringTable.RemoteManagementServiceName() });
    }
    #endregion
}

/// <summary>
/// Deletes the settings folder
/// </summary>
public class RemoveFolderCommand : SimpleCommand
{
    #region CommandBase

    public override CommandParameter GetParameter()
    {
        CommandParameter command = new CommandParameter(StringTable.Text18(), StringTable.HelpRemoveSettings(), true);

        command.SetEnabled(false);

        return command;
    }
    #endregion

    #region Command methods

    protected override void RunCommand()
    {
        // Outside a rebranded product, the command fails without touching the folder.
        if (!ProductSettings.GetInstance().IsRebranded)
        {
            Finish(false); 
            return;
        }

        try
        {
            AccountFeatures.DeleteFolder(EngineSettings.TordaFenFolder);
        }
        catch (Exception ex)
        {
            AppLog.LogError(StringTable.FailedDeleteSettings(), ex);
            Finish(false);
        }
        
    }
    #endregion
}

/// <summary>
/// Cleans up the local cache
/// </summary>
public class CleanupCommand : SimpleCommand
{
    #region CommandBase

    public override CommandParameter GetParameter()
    {
        CommandParameter command = new CommandParameter(StringTable.CmdRemoveLocalCache(), StringTable.HelpRemoveLocalCache(), true);

        command.SetEnabled(false);
        
        return command;
    }
    #endregion

    #region Command methods

    protected override void RunCommand()
    {
        // Outside a rebranded product, the command fails without cleaning the cache. Unlike
        // RemoveFolderCommand, an exception from the cleanup is not caught here.
        if (!ProductSettings.GetInstance().IsRebranded)
        {
            Finish(false);
            return;
        }

        AccountFeatures.CleanupLocalCache();
    }
    #endregion

}

internal sealed class FnvHash
{
    /// <summary>
    /// A null string returns 0 and an empty string returns the offset basis 2166136261. Each UTF-16
    /// character, not each byte, is XORed in and then multiplied by the prime, and the product
    /// wraps modulo 2^32 in the default unchecked context. For example, "a" (97) gives 3826002220.
    /// </summary>
    internal static UInt32 ComputeHash(string stringToHash)
    {
        UInt32 result = 0;
        if (stringToHash != null)
        {
            // 32-bit FNV-1a

            const UInt32 c_FNV32_BasisOffset = 2166136261;
            const UInt32 c_FNV32_FNVPrime = 16777619;

            result = c_FNV32_BasisOffset;
            for (int i = 0; i < stringToHash.Length; ++i)
            {
                result = (((UInt32)stringToHash[i]) ^ result) * c_FNV32_FNVPrime;
            }
        }
        return result;
    }
}
