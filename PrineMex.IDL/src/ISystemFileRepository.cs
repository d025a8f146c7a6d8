/*
 * Extends the SystemFile repository base with two scan lists, one of all files and one of enabled
 * files only.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface ISystemFileRepository : IRepositoryBase<SystemFile>
    {
        IList<SystemFile> GetAllFilesToScan(IDbContext context);

        IList<SystemFile> GetEnabledFilesToScan(IDbContext context);
    }
}
