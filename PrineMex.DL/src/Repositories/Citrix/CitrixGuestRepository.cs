using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Citrix;
using PrineMex.IDL.Citrix;

namespace PrineMex.DL.Repositories.Citrix;

/// <summary>
/// Repository for Citrix guest VM details data.
/// </summary>
public class CitrixGuestRepository : RepositoryBase<CitrixGuest>, ICitrixGuestRepository
{
    /// <summary>
    /// Constructor
    /// </summary>
    public CitrixGuestRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }
}
