/*
 * Asset repository that adds a lookup of one asset by its IP address, within a context supplied by
 * the caller.
 */
namespace Ralvorix.OT.DL.Interfaces
{
    using Ralvorix.OT.Models;
    using System.Linq.Expressions;

    internal interface IAssetRepository : IOtGenericRepository<Asset>
    {
        Asset GetByIp(string IP, IOtDbContext context);
    }
}
