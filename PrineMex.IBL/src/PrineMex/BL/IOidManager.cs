/*
 * Contract for a per-asset Process call fed make, model, network details, SNMP provider and
 * database context, returning a bool.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL
{
    public interface IOidManager
    {
        bool Process(int assetId, AssetTypes assetType, string manufacturer, string model, int ipRangeId, SnmpProvider snmpProvider, string ipAddress, bool isSqlServer, string scanServer, IDbContext dbContext);
    }
}
