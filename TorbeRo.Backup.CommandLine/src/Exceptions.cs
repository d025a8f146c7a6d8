/*
 * Defines the exceptions the command line raises for plan problems. BasePlanException turns a
 * plan's runtime type into a message naming the command that edits that kind of plan, and keeps
 * the original exception as InnerException. PlanItemException and PlanItemStateException build
 * their message from a command parameter or take a ready-made one.
 */
using System;
using App.Strings;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;

/// <summary>
/// Exception for exceptions during processing any plan
/// </summary>
public class BasePlanException : Exception
{
    /// <summary>
    /// The message is computed from the plan before the base constructor runs, and ex becomes
    /// InnerException. A null plan is accepted and yields a generic text.
    /// </summary>
    public BasePlanException( BasePlan plan, Exception ex )
        : base( GetPlanType( plan ), ex )
    {
    }

    /// <summary>
    /// Picks the edit command for the plan's kind and formats its parameter into the message.
    /// Restore disk-image, database and Hyper-V plans get a fixed text instead, and so does any
    /// type that none of the checks match.
    /// </summary>
    private static string GetPlanType( BasePlan planType )
    {
        CommandParameter parameter = null;
        if ( planType == null )
        {
            return StringTable.Text2();
        }
        // This is an exact type match, so a type derived from Plan does not stop here and is
        // tested by the is checks below. The order of these branches therefore decides which
        // command is named.
        if ( planType.GetType() == typeof( Plan ) )
        {
            // A command object is created only so its parameter can be read for the message.
            parameter = new EditPlanCommand().GetParameter();
        }
        else if ( planType is BackupDiskImagePlan )
        {
            parameter = new EditDiskImagePlanCommand().GetParameter();
        }
        else if ( planType is BackupDatabasePlan )
        {
            parameter = new EditDatabasePlanCommand().GetParameter();
        }
        else if ( planType is BackupVirtualMachinesHyperVPlan )
        {
            parameter = new EditSimplePlanCommand().GetParameter();
        }
        else if ( planType.GetType() == typeof( RestorePlan ) )
        {
            parameter = new EditRestorePlanCommand().GetParameter();
        }
        else if ( planType is RestoreDiskImagePlan
            || planType is RestoreDatabasePlan
            || planType is RestoreVirtualMachinesHyperVPlan )
        {
            return StringTable.Text3();
        }
        // Reached when no branch assigned a parameter, for example with a BasePlan subtype not
        // listed above.
        if ( parameter == null )
        {
            return StringTable.Text4();
        }
        return string.Format( StringTable.Text5(), parameter.A() );
    }
}

public class PlanItemException : Exception
{
    /// <summary>
    /// parameter must not be null, since A() is called on it while the base message is built. The
    /// same applies to PlanItemStateException.
    /// </summary>
    public PlanItemException( CommandParameter parameter )
        : base( string.Format( StringTable.Text6(), parameter.A() ) )
    {
    }

    public PlanItemException( string message )
        : base( message )
    {
    }
}

public class PlanItemStateException : Exception
{
    public PlanItemStateException( CommandParameter parameter )
        : base( string.Format( StringTable.Text7(), parameter.A() ) )
    {
    }

    public PlanItemStateException( string message )
        : base( message )
    {
    }
}
