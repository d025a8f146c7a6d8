using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    /// <summary>
    /// Interface for Db object repository
    /// </summary>
    public interface IDbObjectsRepository : IRepositoryBase<DbObject>
    {
        /// <summary>
        /// Gets an DbObject from MS SQL Server by name.
        /// </summary>
        /// <param name="dbObjName">The name of the DbObject.</param>
        /// <param name="context">The context.</param>
        /// <returns>DbObject</returns>
        DbObject GetDbObjectByDbObjName(string dbObjName, IDbContext context);
    }
}
