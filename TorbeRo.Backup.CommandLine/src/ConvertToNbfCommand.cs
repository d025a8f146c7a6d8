/*
 * Runs NbfConverter over one backup plan, with enable, disable or delete requests taken from
 * options, and saves the changed plan when the rules allow. PrepareRun registers the plan-name,
 * plan-id, enable, keep-data and disable options, and CheckMasterPassword validates how they are
 * combined. RunCommand then calls ResolvePlan, which looks up the plan and sets the request flags
 * that every later step reads, so it must run first. A clean run sends the plan name, id and force
 * flag as a ConvertToNbfInfo result.
 */
using System;
using App.Strings;
using TorbeRo.Backup.CommandLine.Output;
using TorbeRo.Backup.Engine.Plan;

public class ConvertToNbfCommand : CommandBase
{
	protected CommandParameter planNameOption;
	protected CommandParameter planIdOption;
	protected CommandParameter enableOption;
	protected CommandParameter keepDataOption;
	protected CommandParameter disableOption;
	public BasePlan plan;
	/// <summary>
	/// Set only by ResolvePlan. disableRequested and deleteRequested are passed to NbfConverter,
	/// and all three steer the messages and the save in RunCommand.
	/// </summary>
	public bool disableRequested;
	public bool enableRequested;
	public bool deleteRequested;
	/// <summary>
	/// Sent only after a clean run. ResolvePlan fills its name and id, and sets Force equal to
	/// disableRequested.
	/// </summary>
	public ConvertToNbfInfo Output = new ConvertToNbfInfo();

	public override CommandParameter GetParameter()
	{
		CommandParameter parameter = new CommandParameter(StringTable.Text114(), StringTable.Text115() + Environment.NewLine);
		parameter.Aliases().Add(StringTable.Text116());
		return parameter;
	}

	protected override string GetCommandName
	{
		get
		{
			return StringTable.Text117() + Environment.NewLine + Environment.NewLine + StringTable.Text118() + Environment.NewLine;
		}
	}

	protected override void OnPreRun()
	{
		base.ParameterList.AuthOptions().Add(new AuthOption(StringTable.Text119(), StringTable.Text120()));
		base.ParameterList.AuthOptions().Add(new AuthOption(StringTable.Text121(), StringTable.Text122()));
		base.ParameterList.AuthOptions().Add(new AuthOption(StringTable.Text123(), StringTable.Text124()));
	}

	protected override void PrepareRun()
	{
		planNameOption = new CommandParameter(StringTable.Text125(), StringTable.Text126());
		base.ParameterList.Add(planNameOption);
		planIdOption = new CommandParameter(StringTable.Text127(), StringTable.Text128());
		base.ParameterList.Insert(1, planIdOption);
		enableOption = new CommandParameter(StringTable.Text129(), StringTable.Text130());
		base.ParameterList.Add(enableOption);
		keepDataOption = new CommandParameter(StringTable.Text131(), StringTable.Text132(), StringTable.Text133());
		base.ParameterList.Add(keepDataOption);
		disableOption = new CommandParameter(StringTable.Text134(), StringTable.Text135());
		base.ParameterList.Add(disableOption);
		InitializeCommonParameters();
		base.ParameterList.SetStrict(false);
		base.PrepareRun();
	}

	protected override bool CheckMasterPassword()
	{
		if (!base.CheckMasterPassword())
		{
			return false;
		}
		if (!GetDefaultAccount())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each failure prints an error and returns false. The rules are: exactly one of plan name or
	/// plan id, with a non-empty value; at least one of enable and keep-data; and a valid keep-data
	/// value when it is given.
	/// </summary>
	protected new bool GetDefaultAccount()
	{
		if (planNameOption.IsProvided() && planIdOption.IsProvided())
		{
			ConsoleWriter.WriteError(StringTable.Text136(), new string[0]);
			return false;
		}
		if (!planNameOption.IsProvided() && !planIdOption.IsProvided())
		{
			ConsoleWriter.WriteError(StringTable.Text137(), new string[0]);
			return false;
		}
		if (planNameOption.IsProvided() && string.IsNullOrEmpty(planNameOption.GetValue()))
		{
			ConsoleWriter.WriteError(StringTable.Text138(), new string[0]);
			return false;
		}
		if (planIdOption.IsProvided() && string.IsNullOrEmpty(planIdOption.GetValue()))
		{
			ConsoleWriter.WriteError(StringTable.Text139(), new string[0]);
			return false;
		}
		// Disable is not one of the two accepted options here. For example, a plan name plus
		// disable without keep-data is rejected at this check.
		if (!enableOption.IsProvided() && !keepDataOption.IsProvided())
		{
			ConsoleWriter.WriteError(StringTable.Text140(), new string[0]);
			return false;
		}
		if (keepDataOption.IsProvided() && !keepDataOption.HasValidValue())
		{
			ConsoleWriter.WriteError(StringTable.Text141(), new string[0]);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Looks the plan up by id if given, otherwise by name, and then sets the request flags. It
	/// returns false with an error when no plan is found, when both enable and disable are given,
	/// or when anything throws. Output is filled only on success.
	/// </summary>
	private bool ResolvePlan()
	{
		WriteNewLine();
		try
		{
			if (planIdOption.IsProvided())
			{
				plan = PlanManager.GetPlanById(planIdOption.GetGuid());
			}
			else if (planNameOption.IsProvided())
			{
				plan = PlanManager.GetPlanByName(planNameOption.GetValue());
			}
			if (plan == null)
			{
				ConsoleWriter.WriteError(string.Format(StringTable.Text142()), new string[0]);
				return false;
			}

			if (!enableOption.IsProvided() && !disableOption.IsProvided())
			{
				WriteLine2(string.Format(StringTable.Text143(), plan.Name, plan.ID));
			}
			// Both flags are set before failing, but the false result stops RunCommand before they
			// are read.
			if (enableOption.IsProvided() && disableOption.IsProvided())
			{
				enableRequested = true;
				disableRequested = true;
				ConsoleWriter.WriteError(string.Format(StringTable.Text144(), plan.Name, plan.ID), new string[0]);
				return false;
			}
			if (enableOption.IsProvided())
			{
				enableRequested = true;
				WriteLine2(string.Format(StringTable.Text145(), plan.Name, plan.ID));
			}
			if (disableOption.IsProvided())
			{
				disableRequested = true;
				WriteLine2(string.Format(StringTable.Text146(), plan.Name, plan.ID));
			}
			// With enable present, keep-data only triggers a message and deleteRequested stays
			// false. Otherwise its boolean becomes deleteRequested.
			if (keepDataOption.IsProvided())
			{
				if (enableOption.IsProvided())
				{
					WriteLine2(string.Format(StringTable.Text147()));
				}
				else
				{
					deleteRequested = keepDataOption.GetBool();
					if (deleteRequested)
					{
						WriteLine2(string.Format(StringTable.Text148(), plan.Name, plan.ID));
					}
					else
					{
						WriteLine2(string.Format(StringTable.Text149(), plan.Name, plan.ID));
					}
				}
			}
		}
		catch (Exception ex)
		{
			ConsoleWriter.WriteError(string.Format(StringTable.Text150(), ex.Message), new string[0]);
			return false;
		}

		Output.Force = disableRequested;
		Output.PlanName = plan.Name;
		Output.PlanID = plan.ID;
		return true;
	}

	protected override void RunCommand()
	{
		if (!ResolvePlan())
		{
			Finish(false);
			return;
		}

		try
		{
			NbfConverter converter = new NbfConverter(plan, deleteRequested, disableRequested, null);
			converter.Run();

			// Any entry in ResultsList counts as failure. A summary is chosen by checking enable
			// first, then disable, then neither, and each entry is then printed as a warning.
			bool failed = converter.ResultsList.Count > 0;
			if (failed)
			{
				if (enableRequested)
				{
					WriteLine2(string.Format(StringTable.Text151()));
				}
				else if (disableRequested)
				{
					WriteLine2(string.Format(StringTable.Text152()));
				}
				else
				{
					WriteLine2(string.Format(StringTable.Text153()));
				}
				foreach (string errString in converter.ResultsList)
				{
					WriteNewLine();
					ConsoleWriter.WriteWarning(errString, new string[0]);
				}
			}
			else if ((!disableRequested && !enableRequested) || disableRequested)
			{
				WriteLine2(string.Format(StringTable.Text154()));
			}
			else if (enableRequested)
			{
				WriteLine2(string.Format(StringTable.Text155()));
			}

			// The changed plan is saved whenever disable was requested, even after failures.
			// Otherwise it is saved only when enable was not requested and nothing failed. For
			// example, a clean enable-only run saves nothing, while disable with two failure
			// entries still saves.
			if (disableRequested || (!enableRequested && !failed))
			{
				WriteNewLine();
				WriteRaw(string.Format(StringTable.Text156()));
				PlanManager.Save(converter.ChangedPlan);
				WriteLine2(string.Format(StringTable.Text157()));
			}

			// Failures end with Finish(true) and send no ConvertToNbfInfo.
			if (failed)
			{
				Finish(true);
			}
			else
			{
				ParameterList();
			}
		}
		catch (Exception ex)
		{
			ConsoleWriter.WriteError(string.Format(StringTable.Text158(), ex.Message), new string[0]);
			Finish(false);
		}
	}

	/// <summary>
	/// Sends Output as the command result. The new modifier hides the inherited ParameterList
	/// member.
	/// </summary>
	public new void ParameterList()
	{
		SendOutput<ConvertToNbfInfo>(Output);
	}
}
