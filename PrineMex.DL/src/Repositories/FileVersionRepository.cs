/*
 * Gives FileVersion entities the repository base's data access through IFileVersionRepository,
 * adding only a constructor that forwards the context factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    public class FileVersionRepository : RepositoryBase<FileVersion>, IFileVersionRepository
    {
        public FileVersionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
    }
}
