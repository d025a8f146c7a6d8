/*
 * Declares how an ESXi host is scanned with credentials and an IP address, and how the resulting
 * Esxi is saved through a database context.
 */
using System.Collections.Generic;
using PrineMex.Domain.vCenter;
using Ipv4AndMask = Ralvorix.VCenterScanning.Domain.Ipv4AndMask;

namespace PrineMex.IBL.Vmware
{
    public interface IEsxiManager
    {
        /// <summary>
        /// The ipv4AndMasks list may be left out, in which case it defaults to null.
        /// </summary>
        Esxi Scan(
            string username,
            string password,
            string ipAddress,
            List<Ipv4AndMask> ipv4AndMasks = null);

        int SaveOrUpdateData(Esxi esxi, EF.Toolkit.IDbContext dbContext);
    }
}
