/*
 * Serves SystemScanQueue entities purely through the inherited repository base, adding no queries,
 * fields or behaviour.
 */
using System;
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// CLSCompliant(false) flags the type as not guaranteed usable from languages limited to the
    /// Common Language Specification.
    /// </summary>
    [CLSCompliant(false)]
    public class SystemScanQueueRepository : RepositoryBase<SystemScanQueue>, ISystemScanQueueRepository
{
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemScanQueueRepository"/> class.
        /// </summary>
        public SystemScanQueueRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }
    }
}
