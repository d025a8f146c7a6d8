using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using System;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Marked not CLS-compliant, so languages limited to CLS types may not consume it.
    /// </summary>
    [CLSCompliant(false)]
    public class ComputerSystemRepository : RepositoryBase<ComputerSystem>, IComputerSystemRepository
    {
        public ComputerSystemRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
