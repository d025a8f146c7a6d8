/*
 * Extends the AzureAdDevice repository base with one query that builds a dictionary from Azure
 * GUIDs to assets for a container id that may be null.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.AzureAd;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.AzureAd
{
    [CLSCompliant(false)]
    public interface IAzureAdDeviceRepository : IRepositoryBase<AzureAdDevice>
    {
        Dictionary<Guid, Asset> GetAzureIdToAssetDictForTenant(int? containerId, IDbContext dbContext);
    }
}
