/*
 * Exposes VMwareWorkspaceOneUemApplication entities through the generic repository base and adds
 * nothing beyond its constructor, so all reading and saving is inherited.
 */
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.IDL;
using PrineMex.IDL.VMwareWorkspaceOneUem;

namespace PrineMex.DL.Repositories.VMwareWorkspaceOneUem
{
    /// <summary>
    /// Follows the same pattern as the System repositories, binding one entity type to
    /// RepositoryBase under its own interface.
    /// </summary>
    public class VMwareWorkspaceOneUemApplicationRepository : RepositoryBase<VMwareWorkspaceOneUemApplication>, IVMwareWorkspaceOneUemApplicationRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VMwareWorkspaceOneUemApplicationRepository"/> class.
        /// </summary>
        public VMwareWorkspaceOneUemApplicationRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }
    }
}
