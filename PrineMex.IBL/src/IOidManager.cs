/*
 * Declares one Process call that takes an asset's id, type, make, model, IP range, SNMP provider,
 * address and scan server.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.IBL
{
    public interface IOidManager
    {

        CustomSnmpByOidResponse Process(int assetId, AssetTypes assetType,
            string manufacturer, string model, int ipRangeId, SnmpProvider snmpProvider, string ipAddress, string scanServer, IDbContext dbContext);
    }
}
