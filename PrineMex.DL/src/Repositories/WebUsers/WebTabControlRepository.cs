/*
 * Reads, deletes and updates the tab-control rows flagged for iframe reach, each call using the
 * context the caller passes in.
 */
using PrineMex.DL.Repositories.Base;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.WebUsers;
using PrineMex.IDL.WebUsers;
using PrineMex.Logging;

namespace PrineMex.DL.Repositories.WebUsers
{
    public class WebTabControlRepository : RepositoryBase<WebTabControl>, IWebTabControlRepository
    {
        public WebTabControlRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<WebTabControl> GetIFrameControls(IDbContext dbContext)
        {
            // The null check and the fallback give callers an empty list rather than null, and
            // rows whose flag is not true are left out.
            return GetAll(dbContext)?.Where(x => x.isIframeReach == true).ToList() ?? new List<WebTabControl>();
        }

        public void RemoveIFrameControlById(int id, IDbContext dbContext)
        {
            // Deletion matches on Id alone, so the caller needs only the key, not a loaded entity.
            RemoveBy(x => x.Id == id, dbContext);
        }

        public void UpdateIFrameControl(WebTabControl iFrame, IDbContext dbContext)
        {
            // The update and the save happen in one call.
            UpdateAndSave(iFrame, dbContext);
        }
    }
}
