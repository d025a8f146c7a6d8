/*
 * Lists, starts or stops backup plans from the command line. RunCommand gives the list flag
 * priority; otherwise it tries start, and only without it handles stop, where force-stop wins over
 * plain stop. Listing prints nothing about the plans when any plan has an invalid signature,
 * reporting those plans as an error instead. FindPlan resolves a plan by ID or by exact name for
 * the start and stop actions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using Output = TorbeRo.Backup.CommandLine.Output;

public class PlanRunCommand : CommandBase {
    private CommandParameter runParameter;
    private CommandParameter runOptionParameter;
    private CommandParameter listParameter;
    private CommandParameter stopParameter;
    private CommandParameter forceStopParameter;

    public override CommandParameter GetParameter() {
        return new CommandParameter(StringTable.LookupString1933(), StringTable.LookupString1934() + Environment.NewLine);
    }

    protected override void PrepareRun() {
        runParameter = new CommandParameter(StringTable.LoadString414(), StringTable.LookupString1935());
        runParameter.GetAliases().Add(StringTable.LookupString1936());
        ParameterList().Add(runParameter);

        // The extra true argument sets this option apart from the plain flags. Its presence alone
        // is passed on as the first argument to Start.
        runOptionParameter = new CommandParameter(StringTable.LoadString408(), StringTable.LookupString1937(), true);
        runOptionParameter.GetAliases().Add(StringTable.LookupString1938());
        runOptionParameter.GetAliases().Add(StringTable.LookupString1939());
        ParameterList().Add(runOptionParameter);

        listParameter = new CommandParameter(StringTable.Text242(), StringTable.LookupString1940());
        listParameter.GetAliases().Add(StringTable.Text244());
        ParameterList().Add(listParameter);

        // The common parameters are registered between the list option and the stop options, which
        // sets their order in the help text.
        this.InitializeCommonParameters();

        stopParameter = new CommandParameter(StringTable.Text245(), StringTable.LookupString1941());
        stopParameter.GetAliases().Add(StringTable.LookupString1942());
        ParameterList().Add(stopParameter);

        forceStopParameter = new CommandParameter(StringTable.LookupString1943(), StringTable.LookupString1944());
        forceStopParameter.GetAliases().Add(StringTable.LookupString1945());
        ParameterList().Add(forceStopParameter);

        base.PrepareRun();
    }
    

    protected override string GetCommandName() {
        return StringTable.LookupString1946();
    }

    protected override void OnPreRun() {
        ParameterList().GetExamples().Add(new AuthOption(StringTable.LookupString1947(), StringTable.LookupString1948()));
        base.OnPreRun();
    }

    protected override void RunCommand()
    {
        Output.PlansList plansList = new Output.PlansList();
        if (listParameter.IsSpecified())
        {
            WriteLine2(StringTable.LookupString1949());
            // Plans that fail the signature check are set aside instead of printed.
            List<BasePlan> invalidsignaturePlans = new List<BasePlan>();
            var result = new StringBuilder();
            int next = 1;
            foreach (BasePlan bp in PlanManager.GetAllPlans())
            {
                if (!bp.IsSignatureValid)
                {
                    invalidsignaturePlans.Add(bp);
                    continue;
                }
                
                // The status text is the running label while a run is active, the last run result
                // otherwise, and a fixed label when the plan has no status at all.
                String st = string.Empty;
                if (bp.Status != null)
                {
                    if (bp.Status.IsRunning)
                    {
                        st = StringTable.LookupString1950();
                    }
                    else
                    {
                        st = bp.Status.LastRunResult;
                    }
                }
                else
                {
                    st = StringTable.LookupString1951();
                }
                String cd = SizeFormatter.Format(bp);
                // Plans are collected for XML output only when an XML dump was requested; the text
                // listing is built in either case.
                if (OutputSettings.XmlDump)
                {
                    plansList.AddPlanToList(bp.Name, bp.ID, bp.Tag, st, cd);
                }
                // Numbered from 1 in listing order; plans with an invalid signature take no
                // number.
                result.AppendFormat(StringTable.LookupString1107(), next, bp.Name);
                result.AppendLine();
                result.AppendFormat(StringTable.LookupString1952(), cd);
                result.AppendLine();
                result.AppendFormat(StringTable.LookupString1953(), bp.ID);
                result.AppendLine();
                result.AppendFormat(StringTable.LookupString1954(), st);
                result.AppendLine();
                next++;
            }
            // A single invalid plan suppresses both the text listing and the XML dump for all
            // plans.
            if (invalidsignaturePlans.Count > 0)
            {
                String invalidPlanNames = PlanSignatureMessages.BuildSignatureReport(invalidsignaturePlans);
                ConsoleWriter.WriteError(invalidPlanNames);
                return;
            }
            else
            {
                WriteLine2(result.ToString());

                if (OutputSettings.XmlDump)
                {
                    // The plan list is serialized in the requested format, the content type is
                    // announced, and the text is written to standard output in that order.
                    OutputSettings.XmlDumpOut = OutputSerializer<Output.PlansList>.GetString(plansList, OutputSettings.XmlDumpType);
                    Output.CommandOutput.ToOutputContentType(
                        OutputSettings.XmlDumpType, Output.OutputType.StdOut);
                    Output.CommandOutput.ToOutput(OutputSettings.XmlDumpOut, OutputSettings.XmlDumpType, Output.OutputType.StdOut);
                }
            }
        }
        else
        {
            // Start returns here, so a stop option given in the same call is ignored.
            if (runParameter.IsSpecified())
            {
                Statistics.TrackFeature(StatisticsFeature.CommandLine);

                var plan = FindPlan(runParameter);
                if (plan == null)
                {
                    ConsoleWriter.WriteError(StringTable.LookupString1955(), runParameter.GetValue());
                    Finish(false);
                    return;
                }
                // Only the presence of the run option is passed; both other flags are false.
                plan.Start(runOptionParameter.IsSpecified(), false, false);
                WriteLine2(StringTable.LoadString389());
                return;
            }
            // When both are given, force-stop decides which value is looked up and makes Stop use
            // force. With none of run, stop or force-stop specified, the command does nothing.
            if (stopParameter.IsSpecified()|| forceStopParameter.IsSpecified())
            {
                Statistics.TrackFeature(StatisticsFeature.CommandLine);

                var plan = FindPlan(forceStopParameter.IsSpecified()?forceStopParameter:stopParameter);
                if (plan == null)
                {
                    ConsoleWriter.WriteError(StringTable.LookupString1955(), forceStopParameter.IsSpecified() ? forceStopParameter.GetValue() : stopParameter.GetValue());
                    Finish(false);
                    return;
                }
                plan.Stop(forceStopParameter.IsSpecified());
                WriteLine2(StringTable.LookupString1956());               
            }
        }
    }    

    /// <summary>
    /// Tries the value as a GUID first; a value that does not parse leaves Guid.Empty. Each plan is
    /// then tested by ID and by case-sensitive ordinal name, and the first match in GetAllPlans
    /// order is returned, or null. For example "Daily" fails to parse, then matches a plan named
    /// "Daily" but not one named "daily".
    /// </summary>
    private BasePlan FindPlan(CommandParameter value)
    {
        Guid guid = Guid.Empty;
        try
        {
            guid = new Guid(value.GetValue());
        }
        catch
        {
        }
        BasePlan plan = null;
        foreach (BasePlan p in PlanManager.GetAllPlans())
        {
            if (p.ID.Equals(guid))
            {
                plan = p;
                break;
            }
            if (String.CompareOrdinal(p.Name, value.GetValue()) == 0)
            {
                plan = p;
                break;
            }
        }
        return plan;
    }
}
