using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Citrix;
using PrineMex.IDL.Citrix;

namespace PrineMex.DL.Repositories.Citrix
{
    /// <summary>
    /// Adds no members of its own, so every query and write for CitrixNetwork records comes from
    /// RepositoryBase, and each call draws its context from the injected factory rather than
    /// holding one.
    /// </summary>
    public class CitrixNetworkRepository : RepositoryBase<CitrixNetwork>, ICitrixNetworkRepository
    {
        /// <summary>
        /// Repository for managing Citrix network-related operations in the application.
        /// </summary>
        /// <remarks>This class delegates to the base constructor. It relies on the functionality of a
        /// generic repository base class for Citrix networks.</remarks>
        public CitrixNetworkRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
    }
}
