/*
 * Builds a ConsistencyCheckPlan from command-line options and saves it through PlanManager.
 * PrepareRun registers the accepted parameters, including an encryption password and a
 * skip-old-format switch. RunCommand then finds the connection, checks the plan mode, applies the
 * options and saves. Any failing step calls Finish(false) and returns first, so the plan is saved
 * only when every step succeeded.
 */
using System;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;

public class ConsistencyCheckCommand : PlanPageBase
{
	/// <summary>
	/// Queued to Statistics on every run, before any check can fail.
	/// </summary>
	private const StatisticsFeature ConsistencyCheckFeature = (StatisticsFeature)1;

	protected CommandParameter SkipOldFormat;

	public override CommandParameter GetParameter()
	{
		CommandParameter parameter = new CommandParameter(StringTable.Text101(), StringTable.Text102());
		parameter.Aliases().Add(StringTable.Text103());
		parameter.Aliases().Add(StringTable.Text104());
		parameter.SetRepeatable(true);
		return parameter;
	}

	protected override string GetCommandName
	{
		get
		{
			return StringTable.Text105();
		}
	}

	protected override void RunCommand()
	{
		Statistics.Enqueue(ConsistencyCheckFeature);

		((CommandBase)this).Connection = FindAccount(ConnectionParameter, IsArchivePlan(), false);
		if (((CommandBase)this).Connection == null)
		{
			Finish(false);
			return;
		}

		if (!IsModeSet<ConsistencyCheckPlan>())
		{
			Finish(false);
			return;
		}

		// An exception while applying options is printed and ends the run without saving.
		try
		{
			if (!GetDefaultAccount())
			{
				Finish(false);
				return;
			}
		}
		catch (Exception ex)
		{
			ConsoleWriter.WriteError(ex.Message, new string[0]);
			Finish(false);
			return;
		}

		PlanManager.Save(plan);
		WriteLine2(StringTable.Text106());
	}

	protected override void PrepareRun()
	{
		base.GetDefaultAccount();
		ParameterList.Include(planNameField);
		ParameterList.Include(syncBeforeRunField);
		ParameterList.Include(scheduleField);
		if (base.Connection())
		{
			ParameterList.Include(planIdField);
		}

		ParameterRegistry registry = new ParameterRegistry();
		ConnectionNameParameter = registry.GetParameterInfo(ParameterRegistry.ParameterType.EncryptionPassword);
		ConnectionNameParameter.SetPassword(true);
		ParameterList.Add(ConnectionNameParameter);

		SkipOldFormat = new CommandParameter(StringTable.Text107(), StringTable.Text108(), StringTable.Text109());
		ParameterList.Add(SkipOldFormat);

		base.AddScheduleParameters();
		base.PrepareRun();
	}

	/// <summary>
	/// Resets the skip flag to false, then sets it only from a valid SkipOldFormat value, then
	/// applies the password and the schedule. Using &amp;= evaluates both calls even after a false,
	/// and any false makes the whole result false.
	/// </summary>
	public new bool GetDefaultAccount()
	{
		bool result = true;
		ConsistencyCheckPlan checkPlan = (ConsistencyCheckPlan)plan;
		checkPlan.SkipOldFormatFilesProcessing = false;
		if (SkipOldFormat.HasValidValue())
		{
			checkPlan.SkipOldFormatFilesProcessing = SkipOldFormat.GetBool();
			WriteLineFormat(StringTable.Text110(), new object[] { checkPlan.SkipOldFormatFilesProcessing });
		}
		result &= Connection();
		result &= ApplySchedule();
		WriteLineFormat(StringTable.Text111(), new object[] { checkPlan.Schedule });
		return result;
	}

	/// <summary>
	/// Copies the password only when it was provided. The echoed line shows a fixed text or null,
	/// never the password itself.
	/// </summary>
	protected new virtual bool Connection()
	{
		if (ConnectionNameParameter != null && ConnectionNameParameter.IsProvided())
		{
			plan.EncryptionPassword = ConnectionNameParameter.GetValue();
			WriteLineFormat(StringTable.Text112(), new object[] { string.IsNullOrEmpty(ConnectionNameParameter.GetValue()) ? null : StringTable.Text113() });
		}
		return true;
	}
}
