/*
 * Shrinks the plan history database only when the shrink parameter is given, printing each
 * progress event through OnDatabaseEvent. Without the parameter the command does nothing.
 */
using System;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine.PlanHistory.SqliteDatabaseAccessor;

public class ShrinkDatabaseCommand : CommandBase
{
    private CommandParameter shrink;

    public override CommandParameter GetParameter()
    {
        return new CommandParameter(Resources.DatabaseCommandName, Resources.DatabaseSectionDescription + Environment.NewLine);
    }

    public void OnDatabaseEvent(object sender, ProgressEventArgs e)
    {
        WriteLine2(e.GetText());
    }

    protected override void OnPreRun()
    {
        shrink = new CommandParameter(Resources.strShrinkParameterName, Resources.ShrinkParameterDescription);
        ParameterList().Add(shrink);

        base.OnPreRun();
    }

    protected override string GetCommandName()
    {
        return Resources.DatabaseCommandsHelp;
    }

    protected override void RunCommand()
    {
        if (shrink.IsSet)
        {
            // The handler receives each progress event from the shrink and writes its text as one
            // output line.
            BaseDatabaseUtil.UninterruptShrink(new EventHandler<ProgressEventArgs>(this.OnDatabaseEvent));
        }
    }
}
