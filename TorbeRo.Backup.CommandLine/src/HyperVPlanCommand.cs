/*
 * Builds and saves a Hyper-V virtual machine backup plan from command-line options. PrepareRun
 * registers the common, schedule and machine-selection options. CheckMasterPassword validates
 * them, and when no plan id is given it also runs a host and cluster check through PlanManager.
 * RunCommand then copies the option values into the shared plan object and saves it. The option
 * fields are shared by all of these methods: PrepareOptions creates them, and the validation and
 * apply methods read them, so PrepareRun has to run before the others touch them.
 */
using System;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan.VM;

public class HyperVPlanCommand : FileBackupCommand
{
    /// <summary>
    /// Null until PrepareOptions creates them; these option objects are read by validation and
    /// copied into the plan by ApplyVirtualMachineSettings.
    /// </summary>
    private CommandParameter allMachines;
    private CommandParameter runningMachines;
    private CommandParameter selectedMachines;
    private CommandParameter snapshotType;
    private CommandParameter changeBlockTracking;
    private CommandParameter login;
    private CommandParameter password;

    public override CommandParameter GetParameter()
    {
        // The top-level parameter that names this command, with one sub-option line for help
        // output.
        var parameter = new CommandParameter(StringTable.LoadString466(), StringTable.LoadString467());
        parameter.SubOptions.Add(StringTable.LoadString468());
        return parameter;
    }

    public HyperVPlanCommand()
    {
        editMode = PlanPageBase.EditMode.Adding;
    }

    protected override string GetCommandName()
    {
        // Help header: two loaded strings around pathLabel, with blank lines after the first and a
        // newline at the end.
        return StringTable.LoadString469() + Environment.NewLine + Environment.NewLine + StringTable.LoadString470() + pathLabel + StringTable.LoadString471() + Environment.NewLine;
    }
    
    protected override void RunCommand()
    {
        Statistics.Track(StatisticsFeature.BackupVirtualMachinesHyperV);

        // Stops with a failed finish when the current mode is not the Hyper-V plan type, before
        // any option is applied.
        if (!IsModeSet<BackupVirtualMachinesHyperVPlan>())
        {
            Finish(false);
            return;
        }

        bool recall = false;
        // Exceptions from the apply steps, including a failed cast of plan, are printed as their
        // message and end the run as a failure instead of propagating.
        try
        {
            recall = ValidateAndApply();
        }
        catch (Exception ex)
        {
            ConsoleWriter.WriteError(ex.Message);
            Finish(false);
            return;
        }
        if (!recall)
        {
            Finish(false);
            return;
        }
        // Reached only when every apply step returned true; SetPlanId runs after the save and uses
        // plan.ID.
        PlanManager.SavePlan(plan);
        WriteLine2(StringTable.Text354());

        SetPlanId(plan.ID);
    }

    protected virtual bool ValidateAndApply()
    {
        var success = true;

        if (planNameField.HasValue)
        {
            plan.Name = planNameField.Value;
        }

        return success & GetDefaultAccount();
    }

    protected bool GetDefaultAccount()
    {
        var success = true;

        // The non-short-circuit & runs every step, so each one reports its own errors even after
        // an earlier one fails; the result is true only if all of them return true.
        bool result = success & ApplySchedule() & WriteNewLine() & ValidateLogSending() & ValidateMbsAccess() & ApplyVirtualMachineSettings();
        // The cast throws if plan is not a Hyper-V plan, and RunCommand catches that exception.
        var planHyperV = (BackupVirtualMachinesHyperVPlan)plan;
        
        if (PasswordParameter.HasValue) planHyperV.Tag = PasswordParameter.Value;
        
        return result;
    }

    protected override bool CheckMasterPassword()
    {
        bool success = true;

        // On an unsupported OS this returns at once, so no other option errors are printed.
        if (!ProductSettings.GetInstance().IsOSSupportHyperV)
        {
            ConsoleWriter.WriteError(StringTable.LoadString472());
            return false;
        }
        
        success &= InitializeCommonParameters();
        
        if (Connection())
        {
            // With Connection() true, exactly one of a plan id or a machine selection must be
            // given: both is an error, and neither is an error.
            if (planIdField.HasValue && ParameterList())
            {
                ConsoleWriter.WriteError(StringTable.LoadString473());
                success = false;
            }
            if (!ParameterList() && !planIdField.HasValue)
            {
                ConsoleWriter.WriteError(StringTable.LoadString474());
                success = false;
            }
            // The host, cluster and option-combination checks run only when no plan id is given.
            if (!planIdField.HasValue)
            {
                success &= ValidateClusterOptions();
            }
        }
        
        // snapshotType and changeBlockTracking are always created; without archive support they
        // are not registered, so they have no value here.
        if (snapshotType.HasValue && !snapshotType.IsValid)
        {
            ConsoleWriter.WriteError(StringTable.LoadString475(), snapshotType.Name, snapshotType.ErrorText);
            success = false;
        }
        if (changeBlockTracking.HasValue && !changeBlockTracking.IsValid)
        {
            ConsoleWriter.WriteError(StringTable.LoadString475(), changeBlockTracking.Name, changeBlockTracking.ErrorText);
            success = false;
        }

        // The base check runs even after earlier failures, so all errors are printed in one pass.
        success &= base.CheckMasterPassword();
        return success;
    }

    private bool ValidateClusterOptions()
    {
        // True when any two of the three selectors are given; for example, running plus selected
        // gives true.
        bool conflicting = false;
        conflicting |= runningMachines.HasValue && allMachines.HasValue;
        conflicting |= runningMachines.HasValue && selectedMachines.HasValue;
        conflicting |= allMachines.HasValue && selectedMachines.HasValue;

        var machine = Environment.MachineName;
        int platform = ConsoleMode2.GetCurrent();

        // Empty credentials are used only to ask whether the host is a cluster. They are replaced,
        // and machine becomes the cluster name, only when both login and password are given.
        var credentials = new ClusterCredentials(null, null, null);

        if (credentials.IsCluster(null) && login.HasValue && password.HasValue)
        {
            credentials = new ClusterCredentials(machine, login.Value, password.Value);
            machine = credentials.GetClusterName(null);
        }

        // The cache is reset before PlanManager.Check. A failed check is reported before the
        // selector-conflict error and ends validation there.
        PlanCacheReset.Reset();
        PlanManager.PlanSaveResult res = PlanManager.Check(credentials, machine, platform, null, VMBackupTypes.All, null);

        if (!res.Success)
        {
            ConsoleWriter.WriteError(res.ErrorMessage);
            return false;
        }

        if (conflicting)
        {
            ConsoleWriter.WriteError(StringTable.LoadString476());
            return false;
        }

        // Change block tracking needs a production snapshot. For example, snapshot=false with
        // tracking=true gives !false & true = true, which is an error. Tracking given with no
        // snapshot option is also an error, while snapshot=true with tracking=false passes.
        var trackingWithoutSnapshot = changeBlockTracking.HasValue && !snapshotType.HasValue;
        if (changeBlockTracking.HasValue && snapshotType.HasValue)
        {
            trackingWithoutSnapshot |= !snapshotType.BoolValue & changeBlockTracking.BoolValue;
        }
        
        if (trackingWithoutSnapshot)
        {
            ConsoleWriter.WriteError(StringTable.LoadString477());
            return false;
        }

        if (selectedMachines.HasValue && !selectedMachines.Values.Any())
        {
            ConsoleWriter.WriteError(StringTable.LoadString478());
        }

        // On a cluster host a password without a login is rejected; on any other host both login
        // and password are marked as not specified.
        if (credentials.IsCluster(null))
        {
            if (!login.HasValue && password.HasValue)
            {
                ConsoleWriter.WriteError(StringTable.LoadString479());
                return false;
            }
        }
        else
        {
            login.SetSpecified(false);
            password.SetSpecified(false);
        }

        return true;
    }

    protected bool ParameterList()
    {
        // True when any of the three machine selectors was given.
        return runningMachines.HasValue || allMachines.HasValue || selectedMachines.HasValue;
    }

    private bool ApplyVirtualMachineSettings()
    {
        var planHyperV = (BackupVirtualMachinesHyperVPlan)plan;

        // If more than one selector is set, the later check wins, so Selected beats All and All
        // beats Running. Validation rejects such combinations only when no plan id is given.
        if (runningMachines.HasValue)
        {
            planHyperV.VMBackupType = VMBackupTypes.Running;
        }
        if (allMachines.HasValue)
        {
            planHyperV.VMBackupType = VMBackupTypes.All;
        }
        if (selectedMachines.HasValue)
        {
            planHyperV.VMBackupType = VMBackupTypes.Selected;
            planHyperV.VirtualMachines = selectedMachines.Values;
        }
        // Standard is the default only when Connection() is true and the plan is not an archive
        // plan. An explicit snapshot option then overrides it: true gives Production and false
        // gives Standard.
        if (Connection() && !planHyperV.IsArchive)
        {
            planHyperV.SnapshotType = BackupSnapshotType.Standard;
        }
        if (snapshotType.HasValue)
        {
            planHyperV.SnapshotType = snapshotType.BoolValue ? BackupSnapshotType.Production : BackupSnapshotType.Standard;
        }
        // Tracking is kept only for Production snapshots; in every other case, including when the
        // option is absent, it is reset to false.
        if (changeBlockTracking.HasValue && planHyperV.SnapshotType == BackupSnapshotType.Production)
        {
            planHyperV.UseChangeBlockTracking = changeBlockTracking.BoolValue;
        }
        else
        {
            planHyperV.UseChangeBlockTracking = false;
        }
        // Either login or password alone turns on ClusterBackup. The cluster name comes from a
        // freshly created set of empty credentials.
        if (login.HasValue)
        {
            planHyperV.ClusterBackup = true;
            planHyperV.Login = login.Value;
            var credentials = new ClusterCredentials(null, null, null);
            planHyperV.ClusterName = credentials.GetClusterName(null);
        }
        if (password.HasValue)
        {
            planHyperV.ClusterBackup = true;
            planHyperV.Password = password.Value;
        }
        return true;
    }

    private void PrepareOptions()
    {
        // The three machine selectors are registered unconditionally through base.ParameterList(),
        // which is called explicitly to reach the base list rather than this class's bool
        // ParameterList().
        allMachines = new CommandParameter(StringTable.LoadString480(), StringTable.LoadString481(), true);
        allMachines.SubOptions.Add(StringTable.LoadString482());
        base.ParameterList().Add(allMachines);

        runningMachines = new CommandParameter(StringTable.LoadString414(), StringTable.LoadString483());
        runningMachines.SubOptions.Add(StringTable.LoadString484());
        base.ParameterList().Add(runningMachines);

        selectedMachines = new CommandParameter(StringTable.LoadString485(), StringTable.LoadString486());
        selectedMachines.SubOptions.Add(StringTable.LoadString487());
        base.ParameterList().Add(selectedMachines);

        snapshotType = new CommandParameter(StringTable.LoadString488(), StringTable.LoadString489(), StringTable.LoadString395());
        changeBlockTracking = new CommandParameter(StringTable.LoadString491(), StringTable.LoadString492());
        login = new CommandParameter(StringTable.Text177(), StringTable.LoadString494());
        password = new CommandParameter(StringTable.Text254(), StringTable.LoadString495());
        // The snapshot, tracking, login and password options are always created, so the other
        // methods can read them, but are registered only where archive is supported.
        if (IsArchiveSupported())
        {
            snapshotType.SubOptions.Add(StringTable.LoadString490());
            base.ParameterList().Add(snapshotType);
            AddDeferredOption(snapshotType, true);

            changeBlockTracking.SubOptions.Add(StringTable.LoadString493());
            base.ParameterList().Add(changeBlockTracking);
            AddDeferredOption(changeBlockTracking, true);

            base.ParameterList().Add(login);
            AddDeferredOption(login, true);

            password.SetMasked(true);
            base.ParameterList().Add(password);
            AddDeferredOption(password, true);
        }
    }

    protected override void PrepareRun()
    {
        notificationsEnabled = false;
        base.ParameterList();
        InitializeCommonParameters();
        AddScheduleParameters();
        // Runs after the common and schedule parameters are added and before base.PrepareRun, so
        // the option fields exist by then.
        PrepareOptions();
        base.PrepareRun();
    }

    protected override bool IsArchiveSupported()
    {
        // Archive support needs both the product's Hyper-V archive flag and the base class check.
        return ProductSettings.GetInstance().IsArchiveHVSupport && base.IsArchiveSupported();
    }
}
