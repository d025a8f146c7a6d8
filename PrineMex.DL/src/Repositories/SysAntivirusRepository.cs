/*
 * Repository for SysAntivirus entities whose behaviour comes entirely from RepositoryBase.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
	public class SysAntivirusRepository : RepositoryBase<SysAntivirus>, ISysAntivirusRepository
	{
		#region Constructors

		/// <summary>
		/// Only forwards the context factory to the base class.
		/// </summary>
		public SysAntivirusRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

		#endregion
	}
}
