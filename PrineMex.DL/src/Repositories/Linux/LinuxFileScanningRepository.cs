/*
 * Reads the LinuxFileScanning rows in three shapes: every row, only the enabled rows, or just the
 * FilePath strings of the enabled rows. Each method opens a ContextManager from the factory and
 * the caller's context, and materializes its result with ToList before that scope ends.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxFileScanningRepository : RepositoryBase<LinuxFileScanning>, ILinuxFileScanningRepository
    {

        public LinuxFileScanningRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }

        /// <summary>
        /// Projects to FilePath inside the query, so only the path strings come back, not whole
        /// entities.
        /// </summary>
        public List<string> GetAllEnabledFileScanningPaths(IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).Where<LinuxFileScanning>(path => path.Enabled == true).Select(path => path.FilePath).ToList<string>();
            }
        }

        /// <summary>
        /// Applies no filter, so disabled rows are included.
        /// </summary>
        public List<LinuxFileScanning> GetAllLinuxFileScannings(IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).ToList<LinuxFileScanning>();
            }
        }

        public List<LinuxFileScanning> GetEnabledLinuxFileScannings(IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).Where<LinuxFileScanning>(path => path.Enabled == true).ToList<LinuxFileScanning>();
            }
        }
    }
}
