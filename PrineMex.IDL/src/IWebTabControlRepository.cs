/*
 * Declares data access for web tab controls, each operation taking a database context supplied by
 * the caller.
 */
using System.Collections.Generic;
using PrineMex.Domain;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL
{
    public interface IWebTabControlRepository
    {
        /// <summary>
        /// Returns a List, so callers get a materialized collection rather than a deferred query.
        /// </summary>
        List<WebTabControl> GetIFrameControls(IDbContext dbContext);
        void RemoveIFrameControlById(int id, IDbContext dbContext);
        void UpdateIFrameControl(WebTabControl iFrame, IDbContext dbContext);
    }
}
