/*
 * Prints a description of a disk-image plan's restore to GCE. Describe prints the main target's
 * account and restore type, then its zone through DescribeArgs, and repeats this for the
 * temporary-instance settings when they are present. An unknown restore type throws
 * ArgumentOutOfRangeException.
 */
using System;
using App.Strings;

public class RestoreToGceHandler {
    public void Describe(TorbeRo.Backup.Engine.Plan.RestoreDiskImagePlan argsDiskImagePlan) {
        string accountName;

        TorbeRo.Backup.Engine.Plan.RestoreToGCEArgs mainRestoreArgs = argsDiskImagePlan.RestoreToGCE;

        var accountsCommand = new AccountsCommand();
        // DescribeAccountById returns the account name and stores the connection in the
        // mainConnection field.
        accountName = accountsCommand.DescribeAccountById(mainRestoreArgs.GCEConnectionId, out mainConnection);
        switch (mainRestoreArgs.GCERestoreType) {
            case TorbeRo.Backup.Engine.Plan.RestoreToGCEArgs.GCERestoreTypeEnum.RestoreToGCEInstance: {
                Console.WriteLine(StringTable.LookupString1544(), accountName);
                break;
            }
            case TorbeRo.Backup.Engine.Plan.RestoreToGCEArgs.GCERestoreTypeEnum.CreateGCEInstance: {
                Console.WriteLine(StringTable.LookupString1545(), accountName);
                break;
            }
            case TorbeRo.Backup.Engine.Plan.RestoreToGCEArgs.GCERestoreTypeEnum.CreateImage: {
                Console.WriteLine(StringTable.LookupString1546(), accountName);
                break;
            }
            default:
                throw new ArgumentOutOfRangeException();
        }

        DescribeArgs(mainRestoreArgs, mainConnection);

        var testArgs = argsDiskImagePlan.RestoreToGCETemporaryInstance;
        // The temporary-instance part is printed only when those arguments exist.
        if (testArgs != null) {
            accountName = accountsCommand.DescribeAccountById(testArgs.GCEConnectionId, out testConnection);
            // When no connection is found for the temporary instance's ID, the main connection is
            // passed instead.
            var testConn = testConnection ?? mainConnection;

            Console.WriteLine(StringTable.LookupString1547(), accountName);

            DescribeArgs(testArgs, testConn, true);
        }
    }

    /// <summary>
    /// The zone is always printed. The OS image family is printed only for RestoreToGCEInstance in
    /// the temporary-instance pass, and an unknown restore type throws.
    /// </summary>
    private void DescribeArgs(TorbeRo.Backup.Engine.Plan.RestoreToGCEArgs mainRestoreArgs,
                     TorbeRo.Backup.Engine.Cloud.Connection.BaseConnection gceConnection,
                     bool isTest = false) {
        Console.WriteLine(StringTable.LookupString1548(), mainRestoreArgs.Zone);

        switch (mainRestoreArgs.GCERestoreType) {
            case TorbeRo.Backup.Engine.Plan.RestoreToGCEArgs.GCERestoreTypeEnum.RestoreToGCEInstance: {
                if (isTest) {
                    Console.WriteLine(StringTable.LookupString1549(), mainRestoreArgs.OsImageFamily);
                }
            } break;
            case TorbeRo.Backup.Engine.Plan.RestoreToGCEArgs.GCERestoreTypeEnum.CreateGCEInstance:
            case TorbeRo.Backup.Engine.Plan.RestoreToGCEArgs.GCERestoreTypeEnum.CreateImage: {
            } break;
            default: {
                throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// These fields are filled as a side effect of Describe through the out arguments, and they
    /// keep the last connections described.
    /// </summary>
    private TorbeRo.Backup.Engine.Cloud.Connection.BaseConnection mainConnection;
    private TorbeRo.Backup.Engine.Cloud.Connection.BaseConnection testConnection;
}
