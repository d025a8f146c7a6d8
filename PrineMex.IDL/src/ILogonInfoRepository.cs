/*
 * Extends the LogonInfo repository base with a query that lists logon info records for one asset
 * id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL
{
    public interface ILogonInfoRepository : IRepositoryBase<LogonInfo>
    {
        List<LogonInfo> GetLogonInfosByAssetId(int assetId, IDbContext context);
    }
}
