/*
 * Extends scheduled plan commands for file backups with a force-full schedule and folder
 * parameters. AddScheduleParameters adds the ForceFull entry, one of the two keys that
 * ScheduledPlanCommand.ApplySchedule requires.
 */
using TorbeRo.Backup.CommandLine;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using App.Strings;

public abstract class FileBackupCommand : ScheduledPlanCommand
{
    protected override void AddScheduleParameters()
    {
        base.AddScheduleParameters();
        var filePlan = (Plan) plan;
        // Built with IsArchiveSupported(), copied into ParameterList, stored under its
        // ParameterType(), then passed to AddScheduleOptions.
        var forceFullSchedule = new ScheduleDefinition(TypeScheduleParameters.ForceFull, IsArchiveSupported());
        forceFullSchedule.CopyTo(ParameterList);
        scheduleParameters.Add(forceFullSchedule.ParameterType(), forceFullSchedule);
        AddScheduleOptions(forceFullSchedule);
    }

    /// <summary>
    /// ChainParameter exists only in edit mode, and ValidateFolderParameters reads it only then.
    /// This method must run before validation.
    /// </summary>
    protected void InitializeFolderParameters()
    {
        if (IsEditMode())
        {
            ChainParameter = new CommandParameter(StringTable.LookupString939(), StringTable.LookupString940(), true);
            ChainParameter.a().Add(StringTable.LookupString941());
            ParameterList.A(ChainParameter);
        }

        FolderParameter = new CommandParameter(StringTable.LoadString423(), StringTable.LookupString942());
        FolderParameter.a().Add(StringTable.LookupString943());
        ParameterList.A(FolderParameter);
    }

    internal bool ValidateFolderParameters()
    {
        // In edit mode, a chain parameter passing g() skips the folder checks entirely.
        if (IsEditMode() && ChainParameter.g())
        {
            return true;
        }

        if (ProductSettings.A().AllowCheckingForFoldersAndFiles && FolderParameter.g())
        {
            // Each value in f() must pass either validator. The first failure is printed and
            // returns false.
            foreach (string folder in FolderParameter.f())
            {
                if (!PathValidator2.B(folder) && !PathValidator.C(folder))
                {
                    ConsoleWriter.A(StringTable.LookupString944(), folder);
                    return false;
                }
            }
        }

        return true;
    }
}
