/*
 * Declares ExtendedDisplayUni queries on top of the shared repository base; each one runs in a
 * database context supplied by the caller.
 */
using PrineMex.Domain;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL
{
    public interface IExtendedDisplayUniRepository : IRepositoryBase<ExtendedDisplayUni>
    {
        ExtendedDisplayUni GetByModelAndManufacturer(string model, string manufacturer, EF.Toolkit.IDbContext context);
        /// <summary>
        /// Takes only the context, with no filter, and gives a yes-or-no answer.
        /// </summary>
        bool IsExtendedDisplayDataInDb(EF.Toolkit.IDbContext context);
        List<ExtendedDisplayUni> GetAllUnlinkedExtendedDisplayUnis(EF.Toolkit.IDbContext context);
    }
}
