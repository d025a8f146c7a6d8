using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Citrix;
using PrineMex.IDL.Citrix;

namespace PrineMex.DL.Repositories.Citrix
{
    /// <summary>
    /// Mirrors the network repository: all persistence for CitrixPhysicalInterface is inherited
    /// from RepositoryBase, and the interface contract is met only through those inherited members
    /// via the supplied context factory.
    /// </summary>
    public class CitrixPhysicalInterfaceRepository : RepositoryBase<CitrixPhysicalInterface>, ICitrixPhysicalInterfaceRepository
    {
        /// <summary>
        /// Repository for managing Citrix physical interfaces.
        /// </summary>
        /// <remarks>This class delegates to the base constructor. It relies on the functionality
        /// of a generic repository base class for Citrix physical interfaces.</remarks>
        public CitrixPhysicalInterfaceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
    }
}
