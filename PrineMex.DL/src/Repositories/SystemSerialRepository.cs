/*
 * Supplies SystemSerial records and adds one lookup that hands the base FindBy a predicate
 * selecting the enabled entries.
 */
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    public class SystemSerialRepository : RepositoryBase<SystemSerial>, ISystemSerialRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemSerialRepository"/> class.
        /// </summary>
        public SystemSerialRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }

        /// <summary>
        /// The caller's context goes straight to FindBy. The file and registry repositories instead
        /// wrap theirs in a ContextManager.
        /// </summary>
        public IList<SystemSerial> GetSerialsToScan(IDbContext context)
        {
            return FindBy(x => x.Enabled, context);
        }
    }
}
