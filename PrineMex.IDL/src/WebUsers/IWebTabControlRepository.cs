/*
 * Data access for web tab controls limited to iframe ones: listing them, removing one by id and
 * updating a given control.
 */
using PrineMex.Domain.WebUsers;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;
using System.Collections.Generic;

namespace PrineMex.IDL.WebUsers
{
    public interface IWebTabControlRepository : IRepositoryBase<WebTabControl>
	{
		List<WebTabControl> GetIFrameControls(IDbContext dbContext);
		void RemoveIFrameControlById(int id, IDbContext dbContext);
		void UpdateIFrameControl(WebTabControl iFrame, IDbContext dbContext);
    }
}
