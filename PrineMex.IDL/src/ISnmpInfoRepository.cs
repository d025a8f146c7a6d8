/*
 * SnmpInfo repository contract with a per-asset listing, a full listing, and a yes-or-no check on
 * whether a MAC address string is in use.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface ISnmpInfoRepository : IRepositoryBase<SnmpInfo>
    {
        IList<SnmpInfo> GetByAssetId(int assetId, IDbContext context);

        bool MacInUse(string macAddress, IDbContext context);

        IList<SnmpInfo> GetAllSnmpInfos(IDbContext context);
    }
}
