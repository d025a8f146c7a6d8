/*
 * Exposes RepositoryBase data access for Antivirus entities under IAntivirusRepository and adds no
 * members.
 */
namespace PrineMex.DL.Repositories;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

public class AntivirusRepository : RepositoryBase<Antivirus>, IAntivirusRepository
{
    public AntivirusRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }
}
