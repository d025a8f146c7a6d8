/*
 * Extension methods that turn plan signature state into user-facing text. GetSignatureStatus
 * returns an empty string for a plan whose signature is valid. Otherwise it returns a line with
 * the plan's name and the last write time of the file from PlanManager.A. BuildSignatureReport
 * starts with the resource warning and appends one formatted status line per plan.
 */
using System.Collections.Generic;
using System.Text;
using App.Strings;
using TorbeRo.Backup.CommandLine.Properties;
using TorbeRo.Backup.Engine.Plan;

public static class PlanSignatureMessages
{
    /// <summary>
    /// plan must not be null, since IsSignatureValid is read first. The file's timestamp is read
    /// only when the signature is invalid.
    /// </summary>
    public static string GetSignatureStatus( this BasePlan plan )
    {
        if ( plan.IsSignatureValid )
        {
            return string.Empty;
        }

        var lastWriteTime = System.IO.File.GetLastWriteTime( PlanManager.A( plan ) );
        return
            string.Format(
                StringTable.Text8(),
                plan.Name,
                lastWriteTime
                );
    }

    /// <summary>
    /// Every plan adds a line, even one with a valid signature, whose line then wraps an empty
    /// status. Example: two plans give the warning followed by two lines, and an empty list gives
    /// the warning alone.
    /// </summary>
    public static string BuildSignatureReport( this List<BasePlan> plansToProcess )
    {
        var msg = new StringBuilder( Resources.strUnauthorizedChangesInConfigurationFilesWereDetected );
        foreach ( BasePlan plan in plansToProcess )
        {
            msg.AppendLine();
            msg.AppendFormat( StringTable.Text9(), plan.GetSignatureStatus() );
        }

        return msg.ToString();
    }
}
