/*
 * Scan returns an Esxi from credentials, an address and an optional IPv4/mask list;
 * SaveOrUpdateData takes it with a database context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.vCenter;
using PrineMex.Utilities.BaseClasses;
using System.Collections.Generic;

namespace PrineMex.IBL.Vmware
{
    public interface IEsxiV2Manager
    {
        Esxi Scan(string username, string password, string ipAddress, List<IPv4AndMask> ipv4AndMasks = null);
        int SaveOrUpdateData(Esxi esxi, IDbContext dbContext);
    }
}
