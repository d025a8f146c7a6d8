/*
 * Finds the deployment schedules a scan server still has to process, and checks whether package
 * logs already record a run. It uses hand-written SQL through the DB.Instance helper rather than
 * the Entity Framework context factory that the base class receives. The schedule query yields
 * only schedule IDs. The two log checks count SystemPackageLog rows and turn the count into a yes
 * or no.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Deployment;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Represents an SystemPackageScheduleRepository
    /// </summary>
    [CLSCompliant(false)]
    public class SystemPackageScheduleRepository : RepositoryBase<SystemPackageSchedule>, ISystemPackageScheduleRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemPackageScheduleRepository"/> class.
        /// </summary>
        public SystemPackageScheduleRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }

        /// <summary>
        /// Gets the deployment schedules to handle.
        /// </summary>
        /// <param name="scanserver">The scan server.</param>
        /// <returns></returns>
        public DataTable GetDeploymentSchedulesToHandle(string scanserver)
        {
            // The LEFT JOIN with the IS NULL test keeps schedules that have no sequence rows at
            // all, alongside those with a Waiting sequence. Grouping collapses several waiting
            // sequences of one schedule into one ID. The ordering puts higher Cyclic values first
            // and, within those, lower Reboot values first.
            string sql =
                "SELECT ps.PackageScheduleID FROM SystemPackageSchedule ps "
                + "LEFT JOIN SystemPackageScheduleSequence ss ON ss.PackageScheduleID = ps.PackageScheduleID "
                + "WHERE (ss.Status = 'Waiting' OR ss.Status IS NULL) AND ps.ScanServer = @ScanServer "
                + "GROUP BY ps.PackageScheduleID, ps.Cyclic, ps.Reboot "
                + "ORDER BY ps.Cyclic DESC, ps.Reboot ASC";

            return DB.Instance.ExecuteDataset(sql, DB.Instance.NewDBParameter("@ScanServer", scanserver));
        }
        /// <summary>
        /// Determines whether [package logs contains package schedule id]
        /// </summary>
        /// <param name="packageScheduleId">The package schedule id.</param>
        /// <returns></returns>
        public bool PackageLogsContainsPackageScheduleId(int packageScheduleId)
        {
            string sql = "SELECT COUNT(*) FROM SystemPackageLog WHERE PackageScheduleID = @PackageScheduleID";
            // COUNT(*) comes back boxed, and the cast unboxes it as int. A log row for the
            // schedule from any asset makes this true.
            return (int)DB.Instance.ExecuteScalar(sql, DB.Instance.NewDBParameter("@PackageScheduleID", packageScheduleId)) > 0;
        }

        /// <summary>
        /// Determines whether [package logs contains log for current schedule]
        /// </summary>
        public bool PackageLogsContainsLogForCurrentSchedule(DeploymentPackage package)
        {
            // A ScheduleID of zero takes the plain per-asset check, and any other value uses the
            // sequence-based count further down. Both paths filter on PackageScheduleID, so
            // ScheduleID only chooses the path and is never sent to the database.
            if (package.ScheduleID == 0)
            {
                var sql = new StringBuilder("SELECT COUNT(*) FROM SystemPackageLog WHERE PackageScheduleID = @PackageScheduleID AND AssetID = @AssetID");

                if (package.DeployAfterScan)
                {
                    // Only logs started at or after the asset's ScanDate count, so a run before
                    // the latest scan is ignored. If Computers has no row for the asset, the
                    // subquery yields NULL, no row matches and the result is false. @AssetID is
                    // reused by name here.
                    sql.Append(" AND StartDateTime >= (SELECT ScanDate FROM Computers WHERE AssetID = @AssetID)");
                }

                return (int)DB.Instance.ExecuteScalar(sql.ToString(),
                                                        DB.Instance.NewDBParameter("@PackageScheduleID", package.PackageScheduleID),
                                                        DB.Instance.NewDBParameter("@AssetID", package.AssetID)
                                       ) > 0;
            }

            // Only log rows tied to a schedule sequence count. For example, a log for schedule 7
            // and asset 12 whose PackageScheduleSequenceID is null leaves the result false.
            string sqlCyclic = "SELECT COUNT(*) FROM SystemPackageLog WHERE PackageScheduleID = @PackageScheduleID AND PackageScheduleSequenceID IS NOT NULL AND AssetID = @AssetID";
            return (int)DB.Instance.ExecuteScalar(sqlCyclic,
                                                    DB.Instance.NewDBParameter("@PackageScheduleID", package.PackageScheduleID),
                                                    DB.Instance.NewDBParameter("@AssetID", package.AssetID)
                                   ) > 0;
        }

    }
}
