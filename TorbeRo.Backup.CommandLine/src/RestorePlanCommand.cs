/*
 * Creates a restore plan made of item paths from command-line parameters and saves it through
 * PlanManager. PrepareRun registers the parameters and CheckMasterPassword runs the shared
 * validations. RunCommand then builds the plan through GetDefaultAccount, which also applies the
 * selection: an explicit file selection replaces or extends the plan items, then the add and
 * remove lists are applied. Paths in those lists are combined with the plan's RestorePoint when
 * one is set.
 */
using System;
using System.Linq;

using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.CommandLine.Output;
using App.Strings;

/// <summary>
/// Restore plan command
/// </summary>
public class RestorePlanCommand : RestoreCommand
{
    /// <summary>
    /// Describes the command with a name and help text from the string table.
    /// </summary>
    public override CommandParameter GetParameter()
    {
        return new CommandParameter(StringTable.LoadString687(), StringTable.LoadString688());
    }

    /// <summary>
    /// Stores the saved plan's ID in PlanOutput and sends it as output.
    /// </summary>
    public void SelectPlanId(Guid id)
    {
        PlanOutput.Id = id;
        this.SendOutput<PlanOutputObject>(PlanOutput);
    }

    public PlanOutputObject PlanOutput = new PlanOutputObject();

    public RestorePlanCommand()
    {
        editMode = PlanPageBase.EditMode.Adding;
    }

    protected override string GetCommandName
    {
        get
        {
            return StringTable.LoadString689() + Environment.NewLine
                + Environment.NewLine + StringTable.LoadString690()
                   + pathLabel + Environment.NewLine;
        }
    }

    /// <summary>
    /// Applies the proxy before any plan work. A failed or throwing setup ends with Finish(false);
    /// only a successful one links the plan to the connection, saves it and reports its ID.
    /// </summary>
    protected override void RunCommand()
    {
        Statistics.AddFeature(StatisticsFeature.SecondDestination);
        EngineSettings.Instance.Proxer.ApplyProxy();

        if (GetIntermediatePlan<RestorePlan>() == false)
        {
            Finish(false);
            return;
        }

        try
        {
            if (this.GetDefaultAccount() == false)
            {
                Finish(false);
                return;
            }
        }
        catch (Exception ex)
        {
            ConsoleWriter.Error(ex.Message, new string[0]);
            Finish(false);
            return;
        }

        base.GetDefaultAccount.ConnectionID = ((CommandBase)this).Connection.ID;
        PlanManager.AddPlan(base.GetDefaultAccount);

        base.WriteLine2(StringTable.LoadString580());
        SelectPlanId(base.GetDefaultAccount.ID);
    }

    /// <summary>
    /// Registers the parameters for this command, then hands over to the base PrepareRun.
    /// </summary>
    protected override void PrepareRun()
    {
        ((PlanPageBase)this).GetDefaultAccount();
        ((RestorePageBase)this).ParameterList();
        ((RestorePageBase)this).Connection();
        base.Connection();

        var registry = new ParameterRegistry();
        ConnectionNameParameter = registry.GetParameterInfo(ParameterRegistry.ParameterType.EncryptionPassword);
        ConnectionNameParameter.SetRequired(true);
        ((CommandBase)this).ParameterList().Add(ConnectionNameParameter);

        base.CreateActionFields(CommandBase.ActionType.Restore);
        // Notifications are switched off before the notification fields are created.
        notificationsEnabled = false;
        CreateNotificationFields(CommandBase.ActionType.Restore);
        ((CommandBase)this).InitializeCommonParameters();

        base.AddScheduleParameters();
        base.PrepareRun();
    }

    /// <summary>
    /// The single &amp; runs every check even after one fails. ApplyFileSelection runs whatever the
    /// result, so plan items are changed even when a check has failed.
    /// </summary>
    protected new bool GetDefaultAccount()
    {
        bool allOk = true;
        bool result = allOk &
                      ((RestorePageBase)this).InitializeCommonParameters() &
                      InitializeCommonParameters() &
                      ModeParameter() &
                      IsModeSet() &
                      ((PlanPageBase)this).ValidateMbsAccess() &
                      ApplySchedule();
        ApplyFileSelection();
        return result;
    }

    protected override bool CheckMasterPassword()
    {
        if (!base.CheckMasterPassword())
            return false;

        if (!((PlanPageBase)this).InitializeCommonParameters())
            return false;

        if (!ValidateMbsAccess())
            return false;

        if (!ValidateLogSending())
            return false;

        if (!ParameterList())
            return false;

        return true;
    }

    /// <summary>
    /// The order matters. A file selection first clears the items when ParameterList() holds, then
    /// adds its values. The editing primary and secondary lists are added only in that case too,
    /// and the removal lists run last, so a path that is both added and removed ends up removed.
    /// </summary>
    private void ApplyFileSelection()
    {
        GetAmazonFeatures();

        if (FileSelectionParameter.IsPresent())
        {
            if (((PlanPageBase)this).ParameterList())
            {
                base.WriteLine2(StringTable.LoadString691());
                base.GetDefaultAccount.Items.Clear();
            }

            base.GetDefaultAccount.Items.AddRange(FileSelectionParameter.Values());
            WriteLineFormat(StringTable.LoadString692(), new object[]
            {
                string.Join(StringTable.LoadString693(), base.GetDefaultAccount.Items.Select(item => item.Path).ToArray())
            });
        }
        else if (((PlanPageBase)this).Connection())
        {
            base.WriteLine2(StringTable.LoadString694());
        }

        if (((PlanPageBase)this).ParameterList())
        {
            AddPlanItems(editingPrimaryField);
            AddPlanItems(editingSecondaryField);
        }

        RemovePlanItems(primaryField);
        RemovePlanItems(secondaryField);
    }

    /// <summary>
    /// Each path becomes a PlanItem, formatted together with RestorePoint when that is set. An item
    /// the plan already contains is reported and not added a second time.
    /// </summary>
    private void AddPlanItems(CommandParameter parameter)
    {
        if (parameter.IsPresent())
        {
            foreach (string path in parameter.Values())
            {
                var item = new PlanItem(string.IsNullOrEmpty(base.GetDefaultAccount.RestorePoint)
                    ? path
                    : string.Format(StringTable.LoadString695(), base.GetDefaultAccount.RestorePoint, path));

                if (base.GetDefaultAccount.Items.Contains(item))
                {
                    WriteLineFormat(StringTable.LoadString696(), new object[] { path });
                }
                else
                {
                    base.GetDefaultAccount.Items.Add(item);
                    WriteLineFormat(StringTable.LoadString692(), new object[] { path });
                }
            }
        }
    }

    /// <summary>
    /// Counterpart of AddPlanItems: matching items are removed and paths not found in the plan are
    /// reported.
    /// </summary>
    private void RemovePlanItems(CommandParameter parameter)
    {
        if (parameter.IsPresent())
        {
            foreach (string path in parameter.Values())
            {
                var item = new PlanItem(string.IsNullOrEmpty(base.GetDefaultAccount.RestorePoint)
                    ? path
                    : string.Format(StringTable.LoadString695(), base.GetDefaultAccount.RestorePoint, path));

                if (base.GetDefaultAccount.Items.Contains(item))
                {
                    base.GetDefaultAccount.Items.Remove(item);
                    WriteLineFormat(StringTable.LoadString697(), new object[] { path });
                }
                else
                {
                    WriteLineFormat(StringTable.LoadString698(), new object[] { path });
                }
            }
        }
    }
}
