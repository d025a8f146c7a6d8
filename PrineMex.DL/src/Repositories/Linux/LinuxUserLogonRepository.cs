using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;

namespace PrineMex.DL.Repositories.Linux
{
    /// <summary>
    /// Repository for Linux User Logon operations
    /// </summary>
    public class LinuxUserLogonRepository : RepositoryBase<LinuxUserLogon>, ILinuxUserLogonRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinuxUserLogonRepository"/> class.
        /// </summary>
        /// <param name="dbContextFactory">The database context factory.</param>
        public LinuxUserLogonRepository(Ralvorix.EF.Toolkit.IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
